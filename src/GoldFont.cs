/*
 * Floating gold-gain text that follows a world object on the UI layer. SetGoldText sets the target
 * and text and credits the amount to PlayerData. Each Update projects the target into UI-camera
 * space, drifts the text upward and fades it during the first half of its life.
 */
using UnityEngine;

public class GoldFont : BaseEffect
{
    private GameObject _target;

    private Camera _worldCamera;
    private Camera _guiCamera;

    private UILabel _uilabel;
    private UISprite _uisprite;

    private Vector3 _stackPos;
    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        OnEnableChild();

        // Children are looked up once and reused. Alpha is reset because an earlier use may have
        // faded it.
        if (_uilabel == null || _uisprite == null)
        {
            _uilabel = transform.Find("Label").GetComponent<UILabel>();
            _uisprite = transform.Find("Sprite").GetComponent<UISprite>();
        }

        _uilabel.alpha = 1;
        _uisprite.alpha = 1;
     }

    void OnDisable()
    {
        OnDisableChild();
        // Clears the built-up upward offset, so the next enable starts at the target.
        _stackPos = Vector3.zero;
    }

    public GameObject Target
    {
        get { return _target; }
        set { _target = value; }
    }

    public void SetGoldText(GameObject target, ulong gold)
    {
        _target = target;
        transform.localScale = new Vector3(1, 1, 1);
        TransPos();
        if (_uilabel == null)
            _uilabel = GetComponent<UILabel>();

        _uilabel.text = "+ " + gold.ToString() + " Gold";
        // Showing the text and crediting the gold happen in the same call.
        Singleton<PlayerData>.Instance.MyGold += gold;
        Singleton<UIManager>.Instance.ExportUI("GoldUI").GetComponent<CurrentGoldUI>().UpdateGold();
    }


    protected override void Update()
    {
        TransPos();
        LabelAlpha();
    }

    private void TransPos()
    {
        #region TRANS WORLD TO SCREEN POSITION

        if(_target != null)
        {
            if (_worldCamera == null)
                _worldCamera = Camera.main;

            if (_guiCamera == null)
            {
                _guiCamera = GameObject.Find("UI Root").transform.Find("UI Camera").GetComponent<Camera>();
            }

            // A point two units above the target goes from world to screen through the main
            // camera, then from screen to the UI camera's world space. z is zeroed to keep the
            // text on the UI plane.
            Vector3 pos = (_worldCamera.WorldToScreenPoint(_target.transform.position + Vector3.up * 2));
            pos = _guiCamera.ScreenToWorldPoint(pos);
            pos.z = 0;

            transform.position = pos + _stackPos;
            // The offset grows by 0.2 units per second, so the text rises steadily.
            _stackPos += Vector3.up * 0.2f * Time.deltaTime;
            
        }
        #endregion
    }

    public void UpStackPos()
    {
        // Adds a one-off 0.06-unit upward step on top of the time-based drift.
        _stackPos += Vector3.up * 0.06f;
    }

    private void LabelAlpha()
    {
        // While the ratio is below 0.5, alpha equals it; for example, 0.25 of the lifetime gives
        // alpha 0.25. From half onward, alpha is left as it is.
        float lifeRatio = _currentTime / _lifeTime;

        if(lifeRatio < 0.5f)
        {
            _uilabel.alpha = _currentTime / _lifeTime;
            _uisprite.alpha = _currentTime / _lifeTime;
        }
    }
}
