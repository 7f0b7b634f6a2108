/*
 * Handles the four enchant popup buttons, each set in the inspector with a button type and a
 * context (tower info or unit inventory). Yes starts the enchant on the matching EnchantWindow, No
 * closes that window, and Success and Fail close their result popups. After a success, the boolean
 * passed to the close call depends on the owner panel's CompareEnchant result.
 */
using UnityEngine;

public class EnchantBtn : BaseUI
{

    [SerializeField]
    private BtnType _type;
    private enum BtnType
    {
        Yes,
        No,
        Success,
        Fail
    }

    [SerializeField]
    private useType _usetype;
    private enum useType
    {
        TowerInfo,
        Inventory
    }

    void OnClick()
    {
        switch(_type)
        {
        // Yes plays no sound here, unlike the other three types.
        case BtnType.Yes:
            switch(_usetype)
            {
            case useType.TowerInfo:
                Singleton<UIManager>.Instance.ExportUI("EnchantWindow").GetComponent<EnchantWindow>().Enchant();
                break;
            case useType.Inventory:
                Singleton<UIManager>.Instance.ExportUI("UnitInvenEnchantWindow").GetComponent<EnchantWindow>().Enchant();
                break;
            }
            break;
        case BtnType.No:
            Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            switch(_usetype)
            {
            case useType.TowerInfo:
                // Tower info closes its window with DeActivePopUp, while the inventory window is
                // closed through DeActiveParentPopUp with false.
                Singleton<UIManager>.Instance.DeActivePopUp( "EnchantWindow");
                break;
            case useType.Inventory:
                Singleton<UIManager>.Instance.DeActiveParentPopUp( "UnitInvenEnchantWindow", false);
                break;
            }
            break;
        case BtnType.Success:
            Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            switch(_usetype)
            {
            case useType.TowerInfo:
                // A true CompareEnchant passes false to the close call and a false one passes
                // true; EnchantSucessFail repeats the same pairing for the Escape key.
                if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().CompareEnchant())
                    Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantSuccess", false);
                else
                    Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantSuccess", true);
                break;
            case useType.Inventory:
                // The inventory context closes its result popups through DeActiveEndPopUp with
                // End-prefixed names, while the tower info context uses DeActiveParentPopUp.
                if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().CompareEnchant())
                    Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantSuccess", false);
                else
                    Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantSuccess", true);
                break;
            }
            break;
        case BtnType.Fail:
            Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            switch(_usetype)
            {
            case useType.TowerInfo:
                Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantFail", false);
                break;
            case useType.Inventory:
                Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantFail", false);
                break;
            }
            break;
        }
    }

    protected override void Awake ()
    {
        base.Awake ();
    }
}
