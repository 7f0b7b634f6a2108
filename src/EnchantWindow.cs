/*
 * Shows and carries out tower enchanting. UpdateEnchantWindow picks the tower: the selected placed
 * tower or the inventory selection, depending on the serialized use type. From the tower's class
 * and current enchant count it works out the next step's damage gain, gold cost, success
 * percentage and level cap, and writes them to the labels. Enchant spends that cost and rolls
 * against the stored rate. On success it raises the count and base attack, then refreshes this
 * window and the tower-info or inventory view. Enchant only reads fields that UpdateEnchantWindow
 * sets, so the window must be refreshed before the first attempt.
 */
using UnityEngine;

public class EnchantWindow : BaseUI
{
    /// <summary>
    /// Decides where the tower comes from, which popup name is closed at the cap or on Escape, and
    /// which view is redrawn after a success.
    /// </summary>
    enum useType
    {
        TowerInfo,
        Inventory,
    }
    [SerializeField]
    private useType _type;


    /// <summary>
    /// Label references are looked up once in Awake from fixed child paths under Content.
    /// </summary>
    private UILabel _curEncLabel;
    private UILabel _nextEncLabel;

    private UILabel _curAtkLabel;
    private UILabel _nextAtkLabel;

    private UILabel _successValueLabel;
    private UILabel _costLabel;

    /// <summary>
    /// Tower being enchanted; reassigned on every UpdateEnchantWindow call.
    /// </summary>
    private BaseTower _baseTower;

    /// <summary>
    /// The next four fields hold values for the next enchant step. UpdateEnchantWindow computes
    /// them and Enchant uses them without recomputing.
    /// </summary>
    private int _successRate;
    /// <summary>
    /// Held as ulong because the top-tier cost grows past the range of int (see the class 4 formula
    /// in UpdateEnchantWindow).
    /// </summary>
    private ulong _enchantCost;
    private int _plusDamage;

    /// <summary>
    /// Level cap for the tower's class; reaching it after a success closes the window.
    /// </summary>
    private int _maxEnchantCnt;
    protected override void Awake()
    {
        base.Awake();
        // Each lookup needs the exact child names; if a child is missing, Find returns null and
        // the chained call throws.
        _curEncLabel = base.transform.Find("Content").Find("Label - EnchantCnt").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextEncLabel = base.transform.Find("Content").Find("Label - EnchantCnt").Find("Detail").Find("Label - Next").GetComponent<UILabel>();

        _curAtkLabel = base.transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextAtkLabel = base.transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Next").GetComponent<UILabel>();

        _successValueLabel = base.transform.Find("Content").Find("Label - SuccessPer").Find("Detail").Find("Label").GetComponent<UILabel>();
        _costLabel = base.transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();

        // Starts hidden. It is shown as a popup and then filled by UpdateEnchantWindow.
        base.gameObject.SetActive(false);
    }


    /// <summary>
    /// Gold is taken before the roll, so a failed attempt still costs the full _enchantCost.
    /// </summary>
    public void Enchant()
    {
        #region USING GOLD
        if(Singleton<PlayerData>.Instance.MyGold >= _enchantCost)
        {
            Singleton<PlayerData>.Instance.MyGold -= _enchantCost;
            // The gold display is redrawn right after the deduction.
            Singleton<UIManager>.Instance.ExportUI("GoldUI").GetComponent<CurrentGoldUI>().UpdateGold();
        }
        else
        {
            // With too little gold, only a message and the error sound follow; gold and the tower
            // stay unchanged.
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("강화에 필요한 골드가 부족합니다.");
            Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
            return;
        }
        #endregion

        #region ENCHANT MATH

        // Integer Random.Range excludes its upper bound, so the roll is 1 to 100.
        int randomDice = Random.Range(1, 101);

        #endregion

        #region RESULT
        // Succeeds when the roll is at most the rate. With _successRate 90, rolls 1 to 90 succeed,
        // 90 of 100 outcomes; a rate of 100 always succeeds.
        if(_successRate >= randomDice)
        {
            // The count rises before the message, so the text shows the new level. _plusDamage
            // still holds the gain that was previewed for this step.
            _baseTower.Ability.EnchantCnt++;

            float upCoef = 0f;
            switch (_baseTower.GetClass())
            {
                case 0:
                    upCoef = 1f;
                    break;
                case 1:
                    upCoef = 1.25f;
                    break;
                case 2:
                    upCoef = 2.6f;
                    break;
                case 3:
                    upCoef = 4.05f;
                    break;
                case 4:
                    upCoef = 5.7f;
                    break;
            }

            _baseTower.Ability.OriAtkDmg += _plusDamage;

            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[00FF00]+" + _baseTower.Ability.EnchantCnt.ToString() + " 강화 성공!!");

            // After a success, reaching the cap closes this window. The values are then recomputed
            // for the new count and the owning view is redrawn.
            switch(_type)
            {
                case useType.TowerInfo:
                    if (_baseTower.Ability.EnchantCnt == _maxEnchantCnt)
                    {
                        Singleton<UIManager>.Instance.DeActivePopUp("EnchantWindow");
                    }
                     UpdateEnchantWindow();
                    // Tower info is redrawn from the tower currently selected in TowerManager.
                    Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
                    break;
                case useType.Inventory:
                    if (_baseTower.Ability.EnchantCnt == _maxEnchantCnt)
                    {
                        Singleton<UIManager>.Instance.DeActiveParentPopUp("UnitInvenEnchantWindow", false);
                    }
                     UpdateEnchantWindow();
                    Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().UpdateInventory();
                    break;
            }

            Singleton<SoundManager>.Instance.PlaySound("EnchantSuc");
        }
        else
        {
            switch(_type)
            {
                case useType.TowerInfo:
                    break;
                case useType.Inventory:
                    break;
            }
            // A failure changes only sound and message. The message shows the level that was
            // attempted, the current count plus one.
            Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF0000]+" + (_baseTower.Ability.EnchantCnt + 1).ToString() + " 강화 실패 ㅠㅠ");
        }
        #endregion
    }

    /// <summary>
    /// Recomputes everything Enchant needs from the current tower, so it has to run whenever the
    /// selection or its enchant count changes.
    /// </summary>
    public void UpdateEnchantWindow()
    {
        switch(_type)
        {
            case useType.TowerInfo:
                _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                break;
            case useType.Inventory:
                _baseTower = Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower();
                break;
        }

        // For each class, gain and cost follow a base-plus-step formula and the cap is fixed; the
        // rate comes from a table keyed by the current count. A class outside 0 to 4, or a count
        // with no table entry, leaves the earlier values in place.
        switch (_baseTower.GetClass())
        {
            case 0:
                _plusDamage = 10 + _baseTower.Ability.EnchantCnt;
                _maxEnchantCnt = 10;
                // Class 0 at count 3: gain 10 + 3 = 13, cost 2000 + 400 × 4 = 3600 gold, rate 90
                // %.
                _enchantCost = (ulong)2000 + (ulong)400 * ((ulong)_baseTower.Ability.EnchantCnt + 1);

                switch(_baseTower.Ability.EnchantCnt)
                {
                    case 0:
                        _successRate = 100;
                        break;
                    case 1:
                        _successRate = 95;
                        break;
                    case 2:
                        _successRate = 95;
                        break;
                    case 3:
                        _successRate = 90;
                        break;
                    case 4:
                        _successRate = 90;
                        break;
                    case 5:
                        _successRate = 85;
                        break;
                    case 6:
                        _successRate = 85;
                        break;
                    case 7:
                        _successRate = 80;
                        break;
                    case 8:
                        _successRate = 80;
                        break;
                    case 9:
                        _successRate = 75;
                        break;
                }
                break;
            case 1:
                // Class 1 at count 0: gain 20, cost 8000 + 1200 × 1 = 9200 gold, rate 85 %.
                _plusDamage = 20 + _baseTower.Ability.EnchantCnt * 2;
                _maxEnchantCnt = 10;
                 _enchantCost = (ulong)8000 + (ulong)1200 * ((ulong)_baseTower.Ability.EnchantCnt + 1);


                switch (_baseTower.Ability.EnchantCnt)
                {
                    case 0:
                        _successRate = 85;
                        break;
                    case 1:
                        _successRate = 80;
                        break;
                    case 2:
                        _successRate = 80;
                        break;
                    case 3:
                        _successRate = 75;
                        break;
                    case 4:
                        _successRate = 75;
                        break;
                    case 5:
                        _successRate = 70;
                        break;
                    case 6:
                        _successRate = 70;
                        break;
                    case 7:
                        _successRate = 65;
                        break;
                    case 8:
                        _successRate = 65;
                        break;
                    case 9:
                        _successRate = 60;
                        break;
                }
                break;
            case 2:
                // Class 2 raises the cap to 15. At count 5: gain 40 + 5 × 4 = 60, cost 27000 +
                // 3000 × 6 = 45000 gold, rate 55 %.
                _plusDamage = 40 + _baseTower.Ability.EnchantCnt * 4;
                _maxEnchantCnt = 15;
                _enchantCost = (ulong)27000 + (ulong)3000 * ((ulong)_baseTower.Ability.EnchantCnt + 1);

                switch(_baseTower.Ability.EnchantCnt)
                {
                    case 0:
                        _successRate = 70;
                        break;
                    case 1:
                        _successRate = 65;
                        break;
                    case 2:
                        _successRate = 65;
                        break;
                    case 3:
                        _successRate = 60;
                        break;
                    case 4:
                        _successRate = 60;
                        break;
                    case 5:
                        _successRate = 55;
                        break;
                    case 6:
                        _successRate = 55;
                        break;
                    case 7:
                        _successRate = 50;
                        break;
                    case 8:
                        _successRate = 45;
                        break;
                    case 9:
                        _successRate = 40;
                        break;
                    case 10:
                        _successRate = 40;
                        break;
                    case 11:
                        _successRate = 40;
                        break;
                    case 12:
                        _successRate = 40;
                        break;
                    case 13:
                        _successRate = 40;
                        break;
                    case 14:
                        _successRate = 40;
                        break;

                }

                break;
            case 3:

                // Class 3 at count 2: gain 102 + 2 × 8 = 118, cost 64000 + 8000 × 3 = 88000 gold,
                // rate 35 %.
                _plusDamage = 102 + _baseTower.Ability.EnchantCnt * 8;
                _maxEnchantCnt = 15;
                _enchantCost = (ulong)64000 + (ulong)8000 * ((ulong)_baseTower.Ability.EnchantCnt + 1);

                switch (_baseTower.Ability.EnchantCnt)
                {
                    case 0:
                        _successRate = 40;
                        break;
                    case 1:
                        _successRate = 40;
                        break;
                    case 2:
                        _successRate = 35;
                        break;
                    case 3:
                        _successRate = 35;
                        break;
                    case 4:
                        _successRate = 35;
                        break;
                    case 5:
                        _successRate = 30;
                        break;
                    case 6:
                        _successRate = 30;
                        break;
                    case 7:
                        _successRate = 30;
                        break;
                    case 8:
                        _successRate = 25;
                        break;
                    case 9:
                        _successRate = 25;
                        break;
                    case 10:
                        _successRate = 25;
                        break;
                    case 11:
                        _successRate = 20;
                        break;
                    case 12:
                        _successRate = 20;
                        break;
                    case 13:
                        _successRate = 20;
                        break;
                    case 14:
                        _successRate = 20;
                        break;
                }

                break;
            case 4:
                // Class 4 has two regimes. Counts 0 to 19 use a falling rate table; from 20 up to
                // the cap of 100, every step succeeds with a fixed gain of 100.
                _maxEnchantCnt = 100;

                if (_baseTower.Ability.EnchantCnt < 20)
                {
                    _plusDamage = 232 + _baseTower.Ability.EnchantCnt * 16;
                    // At count 19: gain 232 + 304 = 536, cost 170000 + 20000 × 20 = 570000 gold,
                    // rate 5 %.
                    _enchantCost = (ulong)170000 + (ulong)20000 * ((ulong)_baseTower.Ability.EnchantCnt + 1);

                    switch (_baseTower.Ability.EnchantCnt)
                    {
                        case 0:
                            _successRate = 15;
                            break;
                        case 1:
                            _successRate = 10;
                            break;
                        case 2:
                            _successRate = 10;
                            break;
                        case 3:
                            _successRate = 10;
                            break;
                        case 4:
                            _successRate = 10;
                            break;
                        case 5:
                            _successRate = 10;
                            break;
                        case 6:
                            _successRate = 10;
                            break;
                        case 7:
                            _successRate = 10;
                            break;
                        case 8:
                            _successRate = 10;
                            break;
                        case 9:
                            _successRate = 10;
                            break;
                        case 10:
                            _successRate = 10;
                            break;
                        case 11:
                            _successRate = 10;
                            break;
                        case 12:
                            _successRate = 10;
                            break;
                        case 13:
                            _successRate = 10;
                            break;
                        case 14:
                            _successRate = 10;
                            break;
                        case 15:
                            _successRate = 9;
                            break;
                        case 16:
                            _successRate = 8;
                            break;
                        case 17:
                            _successRate = 7;
                            break;
                        case 18:
                            _successRate = 6;
                            break;
                        case 19:
                            _successRate = 5;
                            break;


                    }
                }
                else
                {
                    _successRate = 100;
                    _plusDamage = 100;
                    // Steps are counted from 20. At count 25 the cost is 2,000,000,000 +
                    // 300,000,000 × 6 = 3,800,000,000 gold, more than int can hold, so every term
                    // is cast to ulong first.
                    _enchantCost = (ulong)2000000000 + (ulong)300000000 * ((ulong)(_baseTower.Ability.EnchantCnt - 20) + 1);
                }
                break;


        }



        // Preview labels: attack 50 with gain 13 reads +3, +4, 50 and 63(+13) for a tower at count
        // 3.
        _curEncLabel.text = "+" + _baseTower.Ability.EnchantCnt.ToString();
        _nextEncLabel.text = "+" + (_baseTower.Ability.EnchantCnt + 1).ToString();
        _curAtkLabel.text = _baseTower.Ability.OriAtkDmg.ToString();
        _nextAtkLabel.text = (_baseTower.Ability.OriAtkDmg + _plusDamage).ToString() + "(+" + _plusDamage.ToString() + ")" ;
        // N0 adds group separators and no decimals, e.g. 3600 shows as 3,600 under a culture that
        // groups with commas.
        _costLabel.text = _enchantCost.ToString("N0") + " Gold";
        _successValueLabel.text = _successRate.ToString() + " %";
    }


    /// <summary>
    /// Escape closes this window by its own popup name. This is skipped while UsingParentPopUp
    /// (tower info type) or UsingEndPopUp (inventory type) is set on UIManager.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch (_type)
            {
                case useType.TowerInfo:
                    if (!Singleton<UIManager>.Instance.UsingParentPopUp)
                    {
                        Singleton<UIManager>.Instance.DeActivePopUp("EnchantWindow");
                    }
                    break;
                case useType.Inventory:
                    if (!Singleton<UIManager>.Instance.UsingEndPopUp)
                    {
                        Singleton<UIManager>.Instance.DeActiveParentPopUp("UnitInvenEnchantWindow", false);
                    }
                    break;

            }
        }
    }
}
