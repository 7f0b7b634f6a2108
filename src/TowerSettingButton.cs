/*
 * Button that asks the unit inventory to add an item when clicked, unless a popup is open; Awake
 * finds the child label named Label - Cnt.
 */
using UnityEngine;

public class TowerSettingButton : BaseUI
{
    private UILabel _uilabel;

    private void OnClick()
    {
        if (UIManager.Instance.UsingPopUp)
            return;

        UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem();
    }

    protected override void Awake()
    {
        base.Awake();
        _uilabel = this.transform.Find("Label - Cnt").GetComponent<UILabel>();
    }

    public void UpdateUI()
    {
    }
}
