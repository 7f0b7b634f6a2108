/*
 * Drives the status window's buttons, chosen by _state in the Inspector. OPEN shows the window,
 * EXIT hides it, and Atk and Etc switch the window's ability category. UpdateBtn recolors the two
 * category labels to mark the selection.
 */
using UnityEngine;

public class StatusBtn : BaseUI {

    enum BtnState
    {
        OPEN,
        EXIT,
        Atk, Etc
    }

    [SerializeField]
    private BtnState _state;
    private UILabel _label;

    protected override void Awake()
    {
        base.Awake();


        if (_state == BtnState.Atk || _state == BtnState.Etc)
        {
            // Only the category buttons look up a child named "Label"; if it is missing, Find
            // returns null and GetComponent throws.
            _label = transform.Find("Label").GetComponent<UILabel>();
        }
    }
    /// <summary>
    /// Each state plays a sound. OPEN refreshes the window after activating it and then hides the
    /// tower info window.
    /// </summary>
    private void OnClick()
    {
        switch (_state)
        {
            case BtnState.OPEN:
                Singleton<UIManager>.Instance.ActivePopUp("StatusWindow");
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();

                Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();

                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;
            case BtnState.EXIT:
                Singleton<UIManager>.Instance.DeActivePopUp("StatusWindow");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
            case BtnState.Atk:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().SelectType("Atk");
                break;
            case BtnState.Etc:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().SelectType("Etc");
                break;
        }
    }

    /// <summary>
    /// Recolors the label with a [FFA400] tag when selected and [FFFFFF] otherwise, keeping the
    /// same text. The label is found here if Awake has not found it; OPEN and EXIT change nothing.
    /// </summary>
    public void UpdateBtn(bool isSelected)
    {
        if (_label == null)
            _label = transform.Find("Label").GetComponent<UILabel>();

        switch (_state)
        {
            case BtnState.Atk:
                _label.text = isSelected ? "[FFA400]공격 능력" : "[FFFFFF]공격 능력";
                break;
            case BtnState.Etc:
                _label.text = isSelected ? "[FFA400]기타 능력" : "[FFFFFF]기타 능력";
                break;
        }
    }
}
