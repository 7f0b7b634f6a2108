/*
 * Yes/No button handler for the two sell popups: _btnType picks confirm or cancel, and _type picks
 * which popup instance it acts on. OnClick is the message NGUI sends to a clicked object; Yes runs
 * the sale and then closes the popup, No only closes it.
 */
using UnityEngine;


public class RuneSellWindowBtn : BaseUI
{
    [SerializeField]
    private BtnType _btnType;

    [SerializeField]
    private useType _type;

    enum BtnType
    {
        Yes,
        No,
    }

    private enum useType
    {
        info,
        inven,
    }

    private void OnClick()
    {
        switch (_btnType)
        {
            case BtnType.Yes:
                switch (_type)
                {
                    // The sale runs before the popup is closed, while the window still holds the
                    // shown item.
                    case useType.info:
                        Singleton<UIManager>.Instance.ExportUI("RuneSellWindow").GetComponent<RuneSellWindow>().RuneSell();
                        Singleton<UIManager>.Instance.DeActivePopUp("RuneSellWindow");
                        break;
                    case useType.inven:
                        Singleton<UIManager>.Instance.ExportUI("RuneSellInvenWindow").GetComponent<RuneSellWindow>().RuneSell();
                        Singleton<UIManager>.Instance.DeActiveParentPopUp("RuneSellInvenWindow", false);
                        break;
                }
                break;
            case BtnType.No:
                switch (_type)
                {
                    case useType.info:
                        Singleton<UIManager>.Instance.DeActivePopUp("RuneSellWindow");
                        break;
                    case useType.inven:
                        Singleton<UIManager>.Instance.DeActiveParentPopUp("RuneSellInvenWindow", false);
                        break;
                }
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
