/*
 * Shows and performs a tower's class upgrade. UpdateWindow picks the tower by the inspector-set
 * type: either the selected field tower or the inventory selection. It fills the
 * current-versus-next preview and stores the material number and cost. UpgradeUnit reuses those
 * stored values, so it must only run after UpdateWindow. An upgrade spends materials or gems,
 * raises the class, resets enchants, adds upgrade stats, creates a potential and saves player
 * data; CheckUpgradeable separately reports whether enchants have reached the class cap.
 */
using UnityEngine;

public class UpgradeWindow : BaseUI
{
    /// <summary>
    /// Decides where the tower comes from and which UI is refreshed and closed; set in the
    /// inspector for each window instance.
    /// </summary>
    [SerializeField]
    private useType _type;
    private UILabel _curClassLabel;
    private UILabel _nextClassLabel;
    private UILabel _curAtkLabel;
    private UILabel _nextAtkLabel;
    private UILabel _curSpdLabel;
    private UILabel _nextSpdLabel;
    private UILabel _curPotenLabel;
    private UILabel _nextPotenLabel;
    private UILabel _costLabel;
    private UISprite _costSprite;
    /// <summary>
    /// _cost, _itemNumber and _baseTower are written by UpdateWindow and read by UpgradeUnit. The
    /// Cost setter lets other code change the price between those two calls.
    /// </summary>
    private int _cost;
    private int _itemNumber;
    private BaseTower _baseTower;
    private float _abilValue1;
    private float _abilValue2;

    public int Cost
    {
        get { return _cost; }
        set { _cost = value; }
    }

    /// <summary>
    /// Returns true only when the tower's EnchantCnt equals its class cap: 10 for classes 0 and 1,
    /// 15 for classes 2 and 3. Class 4, any other class and a null inventory selection all give
    /// false. For example, class 1 at 10 enchants passes, but at 9 it does not.
    /// </summary>
    public bool CheckUpgradeable()
    {
        BaseTower towerTemp =null;
        switch(_type)
        {
            case useType.TowerInfo:
                towerTemp = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                break;

            case useType.Inventory:
                towerTemp = Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower();
                break;
        }
    
        

        if(towerTemp != null)
        {
            switch(towerTemp.GetClass())
            {
                case 0:
                    if (towerTemp.Ability.EnchantCnt == 10)
                        return true;
                    break;

                case 1:
                    if (towerTemp.Ability.EnchantCnt == 10)
                        return true;
                    break;

                case 2:
                    if (towerTemp.Ability.EnchantCnt == 15)
                        return true;
                    break;

                case 3:
                    if (towerTemp.Ability.EnchantCnt == 15)
                        return true;
                    break;
            }
        }


        return false;
    }

    public void UpgradeUnit()
    {

        // Classes below 3 pay in material _itemNumber, and class 3 pays in gems. Both are checked
        // against _cost before anything is spent, so a shortage leaves the inventory, the gems and
        // the tower unchanged.
        if (_baseTower.GetClass() < 3)
        {
            MaterialInventoryItem materialTemp = Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().FindItem(_itemNumber);

            if(materialTemp == null)
            {
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                return;
            }
            else
            {
                // A stack with fewer than _cost items is refused the same way as a missing stack,
                // e.g. 20 items against a cost of 30.
                if (materialTemp.Item.ItemCnt < _cost)
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");

                    return;

                }
            }
        }
        else if (_baseTower.GetClass() == 3)
        {
            if (Singleton<PlayerData>.Instance.MyGem < _cost)
            {
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                return;
            }
        }

        // Payment happens only after the checks above pass; the gem branch refreshes the gem
        // display after deducting.
        if(_baseTower.GetClass() < 3)
        {
            Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(_itemNumber, _cost);
        }
        else if(_baseTower.GetClass() == 3)
        {
            Singleton<PlayerData>.Instance.MyGem -= 500;
            Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
        }

        Singleton<SoundManager>.Instance.PlaySound("UpgradeUnit");
        // The class goes up by one and enchants restart at 0, so CheckUpgradeable is false again
        // until the new cap is reached.
        _baseTower.SetClass(_baseTower.GetClass() + 1);
        _baseTower.Ability.EnchantCnt = 0;

        // Only a tower from the field rebuilds its bottom via CreateBottom; inventory towers skip
        // this step.
        switch (_type)
        {
            case useType.TowerInfo:
                _baseTower.CreateBottom();
                break;
        }


        // Read after SetClass, so it matches on the raised class name. For example, a tower going
        // from NormalTower to MagicTower gets the 0.25 multiplier and 0.1 attack speed under the
        // "Upgrade" key.
        switch (_baseTower.GetClassName())
        {
            case "MagicTower":
                _baseTower.Ability.AddMultiStat("Upgrade", "Upgrade", 0.25f);
                _baseTower.Ability.AddPlusStat("AtkSpd", "Upgrade", 0.1f);
                break;

            case "RareTower":
                _baseTower.Ability.AddMultiStat("Upgrade", "Upgrade", 0.6f);
                _baseTower.Ability.AddPlusStat("AtkSpd", "Upgrade", 0.25f);
                break;

            case "UniqueTower":
                _baseTower.Ability.AddMultiStat("Upgrade", "Upgrade", 1.05f);
                _baseTower.Ability.AddPlusStat("AtkSpd", "Upgrade", 0.45f);

                break;

            case "EpicTower":
                _baseTower.Ability.AddMultiStat("Upgrade", "Upgrade", 1.7f);
                _baseTower.Ability.AddPlusStat("AtkSpd", "Upgrade", 0.7f);

                break;
        }

        // Each upgrade then creates one potential (the preview counts 0→1 up to 3→4) and refreshes
        // the view that opened the window. The bool argument differs by source.
        switch (_type)
        {
            case useType.TowerInfo:
                _baseTower.Ability.CreatePoten(-1,false);
                Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(_baseTower);
                break;

            case useType.Inventory:
                _baseTower.Ability.CreatePoten(-1,true);
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().UpdateInventory();

                break;
        }

        // Saved last, so the new class, stats, potential and spent resources are persisted
        // together.
        Singleton<PlayerData>.Instance.SavePlayerData();


    }

    /// <summary>
    /// Must run before UpgradeUnit, because it binds _baseTower and sets _itemNumber and _cost.
    /// Only Normal through Unique have a case, so any other class name leaves the labels and cost
    /// from the previous tower.
    /// </summary>
    public void UpdateWindow()
    {
        switch (_type)
        {
            case useType.TowerInfo:
                _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                break;

            case useType.Inventory:
                _baseTower = Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower();
                break;
        }



        switch (_baseTower.GetClassName())
        {
            case "NormalTower":
                _itemNumber = 2;
                _cost = 30;

                _curClassLabel.text = "[FFFFFF]노말";
                _nextClassLabel.text = "[00D5FF]매직";

                // The next-attack preview multiplies PlusAtkDmg and rounds to a whole number, e.g.
                // 40 × 1.25 = 50.
                _curAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg).ToString();
                _nextAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg * 1.25f).ToString();

                // Speed is rounded to two decimals by scaling by 100, rounding, then multiplying
                // by 0.01. For example, 1.234 shows as 1.23, and its next value 1.334 shows as
                // 1.33.
                _curSpdLabel.text = (Mathf.Round((float)_baseTower.Ability.FixedAtkSpd * 100f) * 0.01f).ToString();
                _nextSpdLabel.text = (Mathf.Round(((float)_baseTower.Ability.FixedAtkSpd + 0.1f) * 100f) * 0.01f).ToString();

                _curPotenLabel.text = "0";
                _nextPotenLabel.text = "1";

                _costLabel.text = _cost.ToString();
                _costSprite.spriteName = "Item_2";

                break;

            case "MagicTower":
                _itemNumber = 2;
                _cost = 100;

                _curClassLabel.text = "[00D5FF]매직";
                _nextClassLabel.text = "[FBFF00]레어";
                _curAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg).ToString();
                _nextAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg * 1.35f).ToString();

                _curSpdLabel.text = (Mathf.Round((float)_baseTower.Ability.FixedAtkSpd * 100f) * 0.01f).ToString();
                _nextSpdLabel.text = (Mathf.Round(((float)_baseTower.Ability.FixedAtkSpd + 0.15f) * 100f) * 0.01f).ToString();

                
                _curPotenLabel.text = "1";
                _nextPotenLabel.text = "2";

                _costLabel.text = _cost.ToString();
                _costSprite.spriteName = "Item_2";

                break;

            case "RareTower":
                _itemNumber = 2;
                _cost = 370;

                _curClassLabel.text = "[FBFF00]레어";
                _nextClassLabel.text = "[FF7900]유니크";

                _curAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg).ToString();
                _nextAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg * 1.45f).ToString();

                _curSpdLabel.text = (Mathf.Round((float)_baseTower.Ability.FixedAtkSpd * 100f) * 0.01f).ToString();
                _nextSpdLabel.text = (Mathf.Round(((float)_baseTower.Ability.FixedAtkSpd + 0.2f) * 100f) * 0.01f).ToString();

                _curPotenLabel.text = "2";
                _nextPotenLabel.text = "3";

                _costLabel.text = _cost.ToString();
                _costSprite.spriteName = "Item_2";

                break;

            case "UniqueTower":
                _itemNumber = 2;
                _cost = 500;

                _curClassLabel.text = "[FF7900]유니크";
                _nextClassLabel.text = "[72FF00]에픽";
                _curAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg).ToString();
                _nextAtkLabel.text = Mathf.Round((float)_baseTower.Ability.PlusAtkDmg * 1.65f).ToString();
                _curSpdLabel.text = (Mathf.Round((float)_baseTower.Ability.FixedAtkSpd * 100f) * 0.01f).ToString();
                _nextSpdLabel.text = (Mathf.Round(((float)_baseTower.Ability.FixedAtkSpd + 0.25f) * 100f) * 0.01f).ToString();
                _curPotenLabel.text = "3";
                _nextPotenLabel.text = "4";
                _costLabel.text = _cost.ToString();
                // The Unique step shows the gem sprite as its cost icon, while the other steps
                // show material sprite Item_2.
                _costSprite.spriteName = "status_gem";

                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Lookups follow the prefab hierarchy exactly. The window then hides itself, so it starts
        // closed until a popup call opens it.
        _curClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _curAtkLabel = transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextAtkLabel = transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _curSpdLabel = transform.Find("Content").Find("Label - Spd").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextSpdLabel = transform.Find("Content").Find("Label - Spd").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _curPotenLabel = transform.Find("Content").Find("Label - Poten").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextPotenLabel = transform.Find("Content").Find("Label - Poten").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _costLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
        _costSprite = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Sprite").GetComponent<UISprite>();
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Escape closes the window the same way the No button does for each type.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch (_type)
            {
                case useType.TowerInfo:
                    Singleton<UIManager>.Instance.DeActivePopUp("UpgradeWindow");
                    break;

                case useType.Inventory:
                    Singleton<UIManager>.Instance.DeActiveParentPopUp("UnitInvenUpgradeWindow", false);
                    break;
            }
        }
    }

    private enum useType
    {
        TowerInfo,
        Inventory,
    }
}
