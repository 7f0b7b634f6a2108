/*
 * Yes/No buttons of the slot-opening popup: Yes attempts OpenSlot and then closes the popup
 * whatever the outcome, and No closes it with a click sound.
 */
using UnityEngine;

public class RuneSlotOpenWindowBtn : BaseUI
{
    [SerializeField]
    private BtnType _btnType;

    enum BtnType
    {
        Yes,
        No
    }

    private void OnClick()
    {
        switch (_btnType)
        {
            case BtnType.Yes:
                Singleton<UIManager>.Instance.ExportUI("RuneSlotOpenWindow").GetComponent<RuneSlotOpenWindow>().OpenSlot();
                Singleton<UIManager>.Instance.DeActivePopUp("RuneSlotOpenWindow");
                break;
            case BtnType.No:
                Singleton<UIManager>.Instance.DeActivePopUp("RuneSlotOpenWindow");
		Singleton<SoundManager>.Instance.PlaySound ("ClickSound");
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();


    }
}
