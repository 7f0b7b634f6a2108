/*
 * Confirm and cancel buttons of the upgrade popup. The inspector sets whether a button is Yes or
 * No and whether it belongs to the tower-info or the unit-inventory copy of the popup. Yes runs
 * UpgradeWindow.UpgradeUnit on the matching window and then closes it; No plays a click sound and
 * closes it.
 */
using UnityEngine;

public class UpgradeBtn : BaseUI
{
    [SerializeField]
    private BtnType _type;
    [SerializeField]
    private useType _usetype;

    void OnClick()
    {
        switch (_type)
        {
            case BtnType.Yes:
                {
                    switch (_usetype)
                    {
                        // The popup closes even when UpgradeUnit returned early for lack of
                        // materials or gems. UpgradeUnit plays its own sounds, so none is played
                        // here.
                        case useType.TowerInfo:
                            Singleton<UIManager>.Instance.ExportUI("UpgradeWindow").GetComponent<UpgradeWindow>().UpgradeUnit();
                            Singleton<UIManager>.Instance.DeActivePopUp("UpgradeWindow");
                            break;

                        case useType.Inventory:
                            // The inventory copy is registered as UnitInvenUpgradeWindow but
                            // carries the same UpgradeWindow component, and it is closed as a
                            // parent popup.
                            Singleton<UIManager>.Instance.ExportUI("UnitInvenUpgradeWindow").GetComponent<UpgradeWindow>().UpgradeUnit();
                            Singleton<UIManager>.Instance.DeActiveParentPopUp("UnitInvenUpgradeWindow", false);
                            break;
                    }
                }
                break;

            case BtnType.No:
                {
                    Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                    switch (_usetype)
                    {
                        case useType.TowerInfo:
                            Singleton<UIManager>.Instance.DeActivePopUp("UpgradeWindow");
                            break;

                        case useType.Inventory:
                            Singleton<UIManager>.Instance.DeActiveParentPopUp("UnitInvenUpgradeWindow", false);
                            break;
                    }
                }
                break;
        }

    }

    private enum BtnType
    {
        Yes,
        No,
    }

    private enum useType
    {
        TowerInfo,
        Inventory,
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
