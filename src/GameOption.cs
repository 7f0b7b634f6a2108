/*
 * Options window logic shared by the open button, the close button and the window itself, each
 * picked by the serialized type. The buttons open or close the Option Window popup with a sound,
 * and the window closes on Escape. SaveSetting writes the two sound switches, the effect switch
 * and the touch-scroll value to PlayerPrefs. LoadSetting pushes stored values back into those same
 * controls.
 */
using UnityEngine;

public class GameOption : BaseUI {

    enum OpType
    {
        MAIN,
        BTN,
        WBTN
    }
    [SerializeField]
    private OpType _type;

    [SerializeField]
    private GameObject _baseSoundObj;
    [SerializeField]
    private GameObject _effectSoundObj;
    [SerializeField]
    private GameObject _touchScroll;
    [SerializeField]
    private GameObject _eff;



    void OnClick()
    {
        switch (_type)
        {
            case OpType.BTN:
                Singleton<UIManager>.Instance.ActivePopUp("Option Window");
                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;
            case OpType.WBTN:
                Singleton<UIManager>.Instance.DeActivePopUp("Option Window");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
        }
    }

    /// <summary>
    /// Returns null when no effect object is assigned, so callers have to check before use.
    /// </summary>
    public EffectOnOff GetEffectOnOff()
    {
        if(_eff != null)
        {
            return _eff.GetComponent<EffectOnOff>();
        }

        return null;
    }

    public GameObject TouchScroll
    {
        get { return _touchScroll; }
    }

    /// <summary>
    /// Switches are stored as 1 for on and 0 for off. Save is called once at the end to write all
    /// four keys to disk.
    /// </summary>
    public void SaveSetting()
    {
        #region SAVE SOUND
        int value = _baseSoundObj.GetComponent<OnOffButton>().OnOff?1:0;
        PlayerPrefs.SetInt("BaseSound", value);
        value = _effectSoundObj.GetComponent<OnOffButton>().OnOff ? 1 : 0;
        PlayerPrefs.SetInt("EffectSound", value);
        #endregion
        #region SAVE EFFECT
        value = _eff.GetComponent<EffectOnOff>().OnOff ? 1 : 0;
        PlayerPrefs.SetInt("EffectOnOff", value);
        #endregion

        #region SAVE TOUCH VALUE
        value = _touchScroll.GetComponent<OptionScrollBar>().CurrentValue;
        PlayerPrefs.SetInt("TouchValue", value);
        #endregion

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each key is applied only if it exists, so on a first run the controls keep their current
    /// state. Any non-zero stored value counts as on.
    /// </summary>
    public void LoadSetting()
    {
        #region LOAD SOUND
        if (PlayerPrefs.HasKey("BaseSound"))
        {
            if (PlayerPrefs.GetInt("BaseSound") == 0)
            {
                _baseSoundObj.GetComponent<OnOffButton>().UpdateSwitch(false);
            }
            else
            {
                _baseSoundObj.GetComponent<OnOffButton>().UpdateSwitch(true);
                // Restoring background sound as on also starts the BackIdle sound; the effect
                // switch has no such side effect.
                Singleton<SoundManager>.Instance.PlaySound("BackIdle");
            }
        }
        if (PlayerPrefs.HasKey("EffectSound"))
        {
            if (PlayerPrefs.GetInt("EffectSound") == 0)
            {
                _effectSoundObj.GetComponent<OnOffButton>().UpdateSwitch(false);
            }
            else
            {
                _effectSoundObj.GetComponent<OnOffButton>().UpdateSwitch(true);
            }
        }
        #endregion
        #region LOAD EFFECT
        if (PlayerPrefs.HasKey("EffectOnOff"))
        {
            if (PlayerPrefs.GetInt("EffectOnOff") == 0)
            {
                _eff.GetComponent<EffectOnOff>().UpdateSwitch(false);
            }
            else
            {
                _eff.GetComponent<EffectOnOff>().UpdateSwitch(true);
            }
        }
        #endregion
        #region LOAD TOUCH SCROLL
        if (PlayerPrefs.HasKey("TouchValue"))
        {
            // The stored integer goes straight into the scroll bar's CurrentValue.
            _touchScroll.GetComponent<OptionScrollBar>().CurrentValue = PlayerPrefs.GetInt("TouchValue");
        }
        #endregion
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void Update()
    {
        // Only the instance typed MAIN reacts to Escape.
        if(Input.GetKeyDown(KeyCode.Escape) && _type == OpType.MAIN)
        {
            Singleton<UIManager>.Instance.DeActivePopUp("Option Window");
        }
    }
}
