/*
 * A button that follows a selected target: ActiveBtn and DeActiveBtn set BaseUI's _target, and
 * Update re-places the button every frame with TransPos and then adds an offset that depends on
 * its type. Clicking SELL removes the current tower through TowerManager, and clicking DETAIL does
 * nothing.
 */
using UnityEngine;

public class SelectedUnitBtn : BaseUI
{
    [SerializeField]
    private BtnState _state;

    private enum BtnState
    {
        DETAIL,
        SELL,
    }

    private void OnClick()
    {
        switch(_state)
        {
            case BtnState.DETAIL:
                break;
            case BtnState.SELL:
                Singleton<TowerManager>.Instance.DeleteTower();
                break;
        }
    }

    public void ActiveBtn(GameObject target)
    {
        _target = target;
    }

    public void DeActiveBtn()
    {
        _target = null;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        switch(_state)
        {
            case BtnState.DETAIL:
                TransPos(Vector3.zero);
                // The offset is added after TransPos places the button, so DETAIL sits 70 right
                // and 60 up, and SELL sits 70 right and 40 down.
                transform.localPosition += new Vector3(70.0f, 60.0f, 0.0f);
                break;
            case BtnState.SELL:
                TransPos(Vector3.zero);
                transform.localPosition += new Vector3(70.0f, -40.0f, 0.0f);
                break;
        }
    }
}
