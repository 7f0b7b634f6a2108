/*
 * Yes/No buttons of the sell popup. Yes deletes the selected unit from UnitInventory, calls the
 * material inventory's AddItem(2, 40, true), plays the purchase sound and closes SellWindow. No
 * only plays the click sound and closes the popup.
 */
using UnityEngine;

public class SellBtn : BaseUI
{
    [SerializeField]
    private BtnType _type;
    #region Enum
    private enum BtnType
    {
        Yes,
        No,
    }
    #endregion

    private void OnClick()
    {
        switch(_type)
        {
            // The unit is deleted before the material is added, and the popup is closed last,
            // after both inventory changes.
            case BtnType.Yes:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().DeleteItem(true);
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().AddItem(2, 40, true);
                
                Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                Singleton<UIManager>.Instance.DeActiveParentPopUp("SellWindow", false);
                break;
            case BtnType.No:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.DeActiveParentPopUp("SellWindow", false);
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
