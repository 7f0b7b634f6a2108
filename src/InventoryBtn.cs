/*
 * Handles every inventory-screen button, with the action chosen by the serialized type. Open and
 * Exit run first and need nothing else; all other actions stop unless the inventory has items and
 * a tower is selected. Enchant, Upgrade and Dice check the tower first, then open and refresh
 * their layered popup. Sell opens the sell popup, AddTeam places the tower if allowed, and Poten
 * records this button on the inventory. The Upgrade button also registers itself with UIManager so
 * its label can be switched.
 */
using UnityEngine;

public class InventoryBtn : BaseUI {

    enum useType
    {
        Open,
        Exit,
        Enchant,
        Upgrade,
        Sell,
        AddTeam,
        Poten,
        Dice,
    }
    int enchantCnt;
    [SerializeField]
    private useType _type;

    private UILabel _upgradeLabel;

    void OnClick()
    {
        switch(_type)
        {
            case useType.Open:
                // Opening the inventory first closes the tower info and item slot windows and
                // hides the range circle.
                Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();
                Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().DeActiveInfoWindow();
                Singleton<UIManager>.Instance.ActivePopUp("UnitInventory");
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().InitNewCnt();
                Singleton<TowerManager>.Instance.DeActiveRangeCircle();
                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;
            case useType.Exit:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.DeActivePopUp("UnitInventory");
                break;
        }


        // Open and Exit reach this guard too, but they match no case below, so they end here
        // either way.
        if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().ItemList.Count == 0 || Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower() == null) // 인벤토리에 타워가없음
            return;
        
        
        switch(_type)
        {
            case useType.Enchant:
                // The popup is activated first and then filled by UpdateEnchantWindow. A false
                // CompareEnchant gives only an error sound and message.
                if (Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().CompareEnchant())
                {
                    Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                    Singleton<UIManager>.Instance.ActiveParentPopUp("UnitInvenEnchantWindow");
                    Singleton<UIManager>.Instance.ExportUI("UnitInvenEnchantWindow").GetComponent<EnchantWindow>().UpdateEnchantWindow();
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("강화가 최대치 입니다.");  
                }
                break;
            case useType.Sell:
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                Singleton<UIManager>.Instance.ActiveParentPopUp("SellWindow");
                break;
            case useType.Upgrade:
                // Only classes below 4 are handled; a class 4 tower gets no popup and no message.
                if (Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().GetClass() < 4)
                {
                    if (Singleton<UIManager>.Instance.ExportUI("UnitInvenUpgradeWindow").GetComponent<UpgradeWindow>().CheckUpgradeable())
                    {
                        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                        Singleton<UIManager>.Instance.ActiveParentPopUp("UnitInvenUpgradeWindow");
                        Singleton<UIManager>.Instance.ExportUI("UnitInvenUpgradeWindow").GetComponent<UpgradeWindow>().UpdateWindow();
                    }
                    else
                    {
                        Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                        Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("강화가 덜 되어있습니다.");
                    }
               }
                break;
            case useType.AddTeam:

                // If CompareRaidUnit is false, only a message is shown, with no sound.
                if (!Singleton<TowerManager>.Instance.CompareRaidUnit(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().TowerNumber))
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("해당 유닛은 중복설치 할 수 없습니다.");
                }
                else if (Singleton<TowerManager>.Instance.SettingTower.Count < 10)
                {
                    Singleton<TowerManager>.Instance.TowerSetting();
                    Singleton<UIManager>.Instance.DeActivePopUp("UnitInventory");
                    Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                }
                else
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("자리없다");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }
                break;
            case useType.Poten:
                // Only records this button's object on the inventory; nothing else happens here.
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectPotenObj = this.gameObject;
                break;
            case useType.Dice:
                int classifi = Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().GetClass();

                // Class 0 is refused; any higher class opens and refreshes the dice popup.
                if (classifi == 0) // 노말타워라 안됨
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("매직타워 이상 가능");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }
                else
                {
                    Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                    Singleton<UIManager>.Instance.ActiveParentPopUp("InvenDiceWindow");
                    Singleton<UIManager>.Instance.ExportUI("InvenDiceWindow").GetComponent<DiceWindow>().UpdateWindow();
                }
                break;
        }
    }

    /// <summary>
    /// _upgradeLabel is assigned only in Awake for the Upgrade type, so only that instance has a
    /// label to change. The bracketed hex prefix sets the label colour.
    /// </summary>
    public void TransUpgToDice(bool isUpgrade)
    {
        _upgradeLabel.text = isUpgrade ? "[FFFFFF]업그레이드" : "[FF00A4]특성 재설정";
    }

    protected override void Awake()
    {
        base.Awake();

        if(_type == useType.Upgrade)
        {
            _upgradeLabel = transform.Find("Label").GetComponent<UILabel>();
            // Registers this button with UIManager under InvenUpgradeBtn. Only the Upgrade
            // instance does this, matching the label lookup above.
            Singleton<UIManager>.Instance.AddUI(gameObject, "InvenUpgradeBtn");
        }
    }
}
