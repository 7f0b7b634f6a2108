/*
 * Runs the unit inventory popup: a list of UnitInventoryItem cards laid out by a UITable, one
 * selected card, and a detail panel showing that card's stats, grade, element, race, enchant,
 * awakening and four potential slots. Cards come in through three AddItem overloads. PickItem
 * moves the highlight square and calls UpdateInventory, which redraws each detail panel from the
 * selected card's BaseTower. DeleteItem, ExportItem and ClearItem remove cards, and SortInven
 * waits for a destroyed card to be gone before laying the table out again. Capacity is _maxBoxCnt
 * plus PlayerData.MyPlusInventoryCnt. Adds and removals other than AddItem(int, ...) and ClearItem
 * save through PlayerData.SaveUnitInventory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitInventory : BaseUI {

    /// <summary>
    /// Cached widgets for one potential slot; _slotNumber is its index 0 to 3, matching the Slot_1
    /// to Slot_4 children found in Awake.
    /// </summary>
    public struct PotenSlot
    {
        public GameObject _obj;
        public UISprite _slotSprite;
        public UILabel _slotLabel;
        public int _slotNumber;
    }

	/// <summary>
	/// Cards in the order they were added; new cards go to the end, which InitNewCnt relies on to
	/// pick the newest.
	/// </summary>
	List<UnitInventoryItem> _itemList = new List<UnitInventoryItem>();
    /// <summary>
    /// Last card destroyed by DeleteItem; SortInven polls it until Unity reports it destroyed.
    /// </summary>
    UnitInventoryItem _deleteItem;
    GameObject _newCntObj;

    /// <summary>
    /// Card whose data fills the detail panel; UpdateSelectPoten and ExportItem read it without a
    /// null check, so they need a selection.
    /// </summary>
    UnitInventoryItem _selectedItem;

    UILabel _selectStatDmg, _selectStatSpd, _selectStatRange, _selectStatCriPer, _selectStatCriDmg;

    //선택된 타워 UI
    UISprite _selectUnitSprite, _selectUnitEleSprite, _selectUnitMaxEnchant;
    UILabel _selectUnitEleLabel, _raceLabel, _awakenLabel, _selectUnitClass, _selectUnitName, _selectUnitEnchantCnt, _baseAttackLabel;
    Transform _ItemParent;
    GameObject _selectSquare;

    //박스 수
    UILabel _boxCntLabel;
    /// <summary>
    /// Base capacity; the total that is shown and checked is this value plus
    /// PlayerData.MyPlusInventoryCnt.
    /// </summary>
    int _maxBoxCnt = 10;

    UISprite _potenSelectSprite;
    UILabel _potenExplanLabel;
    PotenSlot[] _potenSlot = new PotenSlot[4];
    GameObject _selectPotenObj;

    /// <summary>
    /// Cards added by the parameterless AddItem since the last InitNewCnt; the count appears on the
    /// button badge.
    /// </summary>
    int _newCnt;

    bool _invenSort = false;

    /// <summary>
    /// Returns the BaseTower held by the selected card, or null when nothing is selected.
    /// </summary>
    public BaseTower SelectTower()
    {
        if (_selectedItem != null)
        {
            return _selectedItem.GetComponent<UnitInventoryItem>().BaseObj;
        }
        return null;
    }

    public int MaxBoxCnt
    {
        set { _maxBoxCnt = value; }
        get { return _maxBoxCnt; }
    }

    public List<UnitInventoryItem> ItemList
    {
        get { return _itemList; }
    }

    /// <summary>
    /// Setting this redraws the highlight and explanation through UpdateSelectPoten, which reads
    /// _selectedItem, so assign it only while a card is selected.
    /// </summary>
    public GameObject SelectPotenObj
    {
        get { return _selectPotenObj; }
        set 
        {
            _selectPotenObj = value;
            UpdateSelectPoten();
        }
    }

    /// <summary>
    /// Returns the array itself, not a copy, so element changes a caller makes through it change
    /// this panel's slots.
    /// </summary>
    public PotenSlot[] GetPotenList()
    {
        return _potenSlot;
    }

    protected override void Awake()
    {
        base.Awake();

        // Widgets are cached by exact child paths; if a child is renamed in the prefab, Find
        // returns null and the chained call throws.
        _ItemParent = transform.Find("ItemSlot").Find("Panel").Find("ItemTable");
        _selectSquare = transform.Find("ItemSlot").Find("Panel").Find("SelectSquare").gameObject;
        _selectSquare.SetActive(false);

        // 박스 수
        _boxCntLabel = transform.Find("Label - BoxCnt").GetComponent<UILabel>();

        // 타워 스텟
        _selectStatDmg = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("ATK").Find("Label - Value").GetComponent<UILabel>();
        _selectStatSpd = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("ATK Speed").Find("Label - Value").GetComponent<UILabel>();
        _selectStatRange = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Range").Find("Label - Value").GetComponent<UILabel>();
        _selectStatCriPer = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Critical").Find("Label - Value").GetComponent<UILabel>();
        _selectStatCriDmg  = transform.Find("SelectTowerInfo").Find("StatInfo").Find("Stat").Find("Critical Damage").Find("Label - Value").GetComponent<UILabel>();

        // 타워 메인 정보
        _selectUnitSprite = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Sprite - Tower").GetComponent<UISprite>();
        _selectUnitEleSprite = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Sprite - Elements").GetComponent<UISprite>();
        _selectUnitEleLabel = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Label - Elements").GetComponent<UILabel>();
        _raceLabel = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Label - Race").GetComponent<UILabel>();
        _awakenLabel = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Top").Find("Elements Icon").Find("Label - Awaken").GetComponent<UILabel>();

        _selectUnitClass = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Bottom").Find("Label - TowerClass").GetComponent<UILabel>();
        _selectUnitName = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Bottom").Find("Label - TowerName").GetComponent<UILabel>();

        _selectUnitEnchantCnt = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Bottom").Find("Enchant").Find("Label - EnchantCnt").GetComponent<UILabel>();
        _selectUnitMaxEnchant = transform.Find("SelectTowerInfo").Find("MainInfo").Find("Bottom").Find("Enchant").Find("Sprite - MaxEnc").GetComponent<UISprite>();

        // 타워 설명
        _baseAttackLabel = transform.Find("SelectTowerInfo").Find("SideInfoTop").Find("BaseAttackInfo").Find("Label - Explan").GetComponent<UILabel>();

        _potenSelectSprite = transform.Find("SelectTowerInfo").Find("SideInfoBtm").Find("SpePoten").Find("Sprite - PotenSelect").GetComponent<UISprite>();
        _potenExplanLabel = transform.Find("SelectTowerInfo").Find("SideInfoBtm").Find("SpePoten").Find("Label - Explan").GetComponent<UILabel>();
        // Slot_1 to Slot_4 map to indices 0 to 3, and every slot starts locked, with the lock icon
        // at half scale.
        for (int i = 0; i < _potenSlot.Length; i++)
        {
            _potenSlot[i]._slotSprite = transform.Find("SelectTowerInfo").Find("SideInfoBtm").Find("SpePoten").Find("Slot_" + (i + 1)).Find("Sprite - Icon").GetComponent<UISprite>();
            _potenSlot[i]._obj = transform.Find("SelectTowerInfo").Find("SideInfoBtm").Find("SpePoten").Find("Slot_" + (i + 1)).gameObject;
            _potenSlot[i]._slotNumber = i;
            _potenSlot[i]._slotSprite.spriteName = "icon_lock";
            _potenSlot[i]._slotSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }


        // GameObject.Find only finds active objects, so the inventory button must be active when
        // this runs; its new-count badge starts hidden.
        _newCntObj = GameObject.Find("Unit Inventory Button").transform.Find("NewCnt").gameObject;
        _newCntObj.SetActive(false);
        // The popup hides itself after caching its widgets, so it stays closed until UIManager
        // activates it.
        gameObject.SetActive(false);
    }

    public void UpdateStatInfo(BaseTower tower)
    {
        // UpdateFixedStat runs first so the Fixed values read below are refreshed.
        tower.Ability.UpdateFixedStat();
        _selectStatDmg.text = Mathf.Round((float)tower.Ability.FixedAtkDmg).ToString();
        // An attack speed of 4.5 or more is shown as the colored text 4.5; anything lower gets one
        // decimal in white, e.g. 3.14 prints 3.1.
        if (tower.Ability.FixedAtkSpd >= 4.5f)
        {
            _selectStatSpd.text = "[FF005A]4.5";
        }
        else
        {
            _selectStatSpd.text = "[FFFFFF]" + tower.Ability.FixedAtkSpd.ToString("F1");
        }
        // Range is rounded to one decimal by scaling: 3.46 becomes 34.6, rounds to 35, and times
        // 0.1 gives 3.5.
        _selectStatRange.text = ((Mathf.Round(((float)tower.Ability.FixedAtkRange*10f ))*0.1f).ToString());
        // Critical chance is capped on display at 100 in the same way as attack speed.
        if (tower.Ability.FixedCriPer >= 100)
        {
            _selectStatCriPer.text = "[FF005A]100";
        }
        else
        {
            _selectStatCriPer.text = "[FFFFFF]" + tower.Ability.FixedCriPer.ToString("F1");
        }
        _selectStatCriDmg.text = tower.Ability.FixedCriDmg.ToString("F1");
    }

    public bool CompareInventoryCnt()
    {
        // True while there is room for one more card: with a base of 10 and 2 extra, 11 cards
        // gives true and 12 gives false.
        return ((_maxBoxCnt + Singleton<PlayerData>.Instance.MyPlusInventoryCnt) > _itemList.Count) ? true : false;
    }

    public void UpdateMainInfo(BaseTower tower)
    {
        _selectUnitSprite.spriteName = "Tower_" + tower.TowerNumber;
        _selectUnitName.text = tower.GetTowerName();
        _selectUnitEleSprite.spriteName = "Elements_" + tower.Ability.GetElement();
        _selectUnitEnchantCnt.text = "+" + tower.Ability.EnchantCnt;

        // Enchant cap per class: classes 0 and 1 allow 10, classes 2 and 3 allow 15, and class 4
        // allows 20. Any other class leaves the cap at 0. The max marker shows only on an exact
        // match, e.g. class 2 at +15.
        int maxEnchant = 0;
        switch (tower.GetClass())
        {
            case 0:
                maxEnchant = 10;
                break;
            case 1:
                maxEnchant = 10;
                break;
            case 2:
                maxEnchant = 15;
                break;
            case 3:
                maxEnchant = 15;
                break;
            case 4:
                maxEnchant = 20;
                break;
            default:
                break;
        }

        if (maxEnchant == tower.Ability.EnchantCnt)
        {
            _selectUnitMaxEnchant.enabled = true;
        }
        else
        {
            _selectUnitMaxEnchant.enabled = false;
        }

        // The awaken label is hidden at 0. Values 1 to 5 set its text, and any other value leaves
        // the previous card's text in place.
        _awakenLabel.enabled = (tower.Ability.AwakenCnt > 0) ? true : false;

        switch (tower.Ability.AwakenCnt)
        {
            case 1:
                _awakenLabel.text = "+1 각성";
                break;
            case 2:
                _awakenLabel.text = "+2 각성";
                break;
            case 3:
                _awakenLabel.text = "+3 각성";
                break;
            case 4:
                _awakenLabel.text = "+4 각성";
                break;
            case 5:
                _awakenLabel.text = "각성 MAX";
                break;
            default: 
                break;
        }

        // The race, element and class switches leave their labels unchanged for an unmatched
        // value, so text from a previously shown card can remain.
        switch (tower.GetAtkType())
        {
            case "Non":
                _raceLabel.text = "종족 : 없음";
                break;
            case "Dragon":
                _raceLabel.text = "종족 : 드래곤";
                break;
            case "Undead":
                _raceLabel.text = "종족 : 언데드";
                break;
            case "Magician":
                _raceLabel.text = "종족 : 마법사";
                break;
            case "Angel":
                _raceLabel.text = "종족 : 천사";
                break;
            case "Devil":
                _raceLabel.text = "종족 : 악마";
                break;
            case "Snake":
                _raceLabel.text = "종족 : 뱀";
                break;
            case "Warrior":
                _raceLabel.text = "종족 : 전사";
                break;
            case "Animal":
                _raceLabel.text = "종족 : 야수";
                break;
            case "Plant":
                _raceLabel.text = "종족 : 식물";
                break;
        }

        switch (tower.Ability.GetElement())
        {
            case "Fire":
                _selectUnitEleLabel.text = "[FF005A]불속성";
                _selectUnitEleSprite.color = new Color(1.0f, 0.0f, 0.3529412f, 1.0f);
                break;
            case "Water":
                _selectUnitEleLabel.text = "[3FA5FD]물속성";
                _selectUnitEleSprite.color = new Color(0.2470588f, 0.6470588f, 0.9921569f, 1.0f);
                break;
            case "Leaf":
                _selectUnitEleLabel.text = "[2BA62F]풀속성";
                _selectUnitEleSprite.color = new Color(0.1686275f, 0.6509804f, 0.1843137f, 1.0f);
                break;
            case "Dark":
                _selectUnitEleLabel.text = "[A613DB]어둠속성";
                _selectUnitEleSprite.color = new Color(0.6509804f, 0.07450981f, 0.8588235f, 1.0f);
                break;
            case "Light":
                _selectUnitEleLabel.text = "[FCFF00]빛속성";
                _selectUnitEleSprite.color = new Color(0.9882353f, 1.0f, 0.0f, 1.0f);
                break;
            case "Non":
                _selectUnitEleLabel.text = "[FFFFFF]무속성";
                _selectUnitEleSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
        }

        switch (tower.GetClassName())
        {
            case "NormalTower":
                _selectUnitClass.text = "[ 노말 ]";
                _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _selectUnitClass.gradientBottom = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case "MagicTower":
                _selectUnitClass.text = "[ 매직 ]";
                _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _selectUnitClass.gradientBottom = new Color(0.1490196f, 0.682353f, 1.0f, 1.0f);
                break;
            case "RareTower":
                _selectUnitClass.text = "[ 레어 ]";
                _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _selectUnitClass.gradientBottom = new Color(0.9882353f, 1.0f, 0.0f, 1.0f);
                break;
            case "UniqueTower":
                _selectUnitClass.text = "[ 유니크 ]";
                _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _selectUnitClass.gradientBottom = new Color(1.0f, 0.6980392f, 0.0f, 1.0f);
                break;
            case "EpicTower":
                _selectUnitClass.text = "[ 에픽 ]";
                _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _selectUnitClass.gradientBottom = new Color(0.6156863f, 1.0f, 0.0f, 1.0f);
                break;
        }
    }

    /// <summary>
    /// num must be 0 to 3; the setter then redraws the highlight and explanation.
    /// </summary>
    public void SelectPoten(int num)
    {
        this.SelectPotenObj = _potenSlot[num]._obj;
    }

    public void UpdateSideInfo(BaseTower tower)
    {
        // Only BuffExplan has '^' turned into line breaks; TowerExplan is placed above it after a
        // blank line.
        string tempStr = tower.BuffExplan;
        if (tempStr != null && tempStr.Contains("^"))
        {
            tempStr = tempStr.Replace("^", "\n");
        }

        _baseAttackLabel.text = tower.TowerExplan + "\n\n" + tempStr;

        // Every slot is reset to the locked look first, so a card with fewer potentials than the
        // previous one keeps no stale icons. Selecting slot 0 also redraws its explanation.
        for (int i = 0; i < _potenSlot.Length; i++)
        {
            _potenSlot[i]._obj.SetActive(true);
            _potenSlot[i]._slotSprite.spriteName = "icon_lock";
            _potenSlot[i]._slotSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            if(i == 0)
            {
                this.SelectPotenObj = _potenSlot[i]._obj;
            }
        }

        // Each potential the tower has unlocks the slot at the same index at full scale; for
        // example, two potentials unlock slots 0 and 1. A list longer than four would index past
        // the array.
        for (int i = 0; i < tower.Ability.GetPotenList().Count; i++)
        {
            _potenSlot[i]._slotSprite.transform.localScale = new Vector3(1, 1, 1);
            _potenSlot[i]._slotSprite.spriteName = tower.Ability.GetPotenList()[i].SpriteName;
        }
    }

    /// <summary>
    /// Finds the slot whose object is the selected one. If the selected card has a potential at
    /// that index, its title and text are shown; otherwise the unlock message for that index is
    /// shown. For example, a card with one potential and slot index 2 selected gets the index-2
    /// message.
    /// </summary>
    public void UpdateSelectPoten()
    {
        for (int i = 0; i < _potenSlot.Length; i++)
        {
            _potenSlot[i]._obj.SetActive(true);
            // Count >= i + 1 means a potential exists at index i; this reads _selectedItem, not
            // the tower passed to UpdateSideInfo.
            if (_potenSlot[i]._obj == _selectPotenObj && _selectedItem.BaseObj.Ability.GetPotenList().Count >= i + 1)
            {
                _potenSelectSprite.enabled = true;
                _potenSelectSprite.transform.position = _potenSlot[i]._obj.transform.position;
                _potenExplanLabel.text = "[09FF00]" + _selectedItem.BaseObj.Ability.GetPotenList()[i].TitleStr + "\n[FFFFFF]" + _selectedItem.BaseObj.Ability.GetPotenList()[i].explanStr;
            }
            else if (_potenSlot[i]._obj == _selectPotenObj && _selectedItem.BaseObj.Ability.GetPotenList().Count < i + 1)
            {
                _potenSelectSprite.enabled = true;
                _potenSelectSprite.transform.position = _potenSlot[i]._obj.transform.position;

                switch (i)
                {
                    case 0:
                        _potenExplanLabel.text = "[00D5FF] 매직 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
                        break;
                    case 1:
                        _potenExplanLabel.text = "[FBFF00] 레어 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
                        break;
                    case 2:
                        _potenExplanLabel.text = "[FF7900] 유니크 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
                        break;
                    case 3:
                        _potenExplanLabel.text = "[72FF00] 에픽 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Repositions the table, then selects the newest card if the parameterless AddItem added any
    /// since the last call, and the first card otherwise. With no cards, it blanks the panel
    /// instead. Afterwards the new count and badge are reset.
    /// </summary>
    public void InitNewCnt()
    {
        if (ItemList.Count > 0)
        {
            _ItemParent.GetComponent<UITable>().Reposition();
            if(_newCnt >= 1)
            {
                this.PickItem(this.ItemList[this.ItemList.Count - 1]);
            }
            else
            {
                this.PickItem(this.ItemList[0]);
            }
            
        }
        else
        {
            InitSelectInfo();
        }
        _newCnt = 0;
        _newCntObj.SetActive(false);
    }

    /// <summary>
    /// Redraws the stat, main and side panels plus the card's own display for the selected card,
    /// then the box label; for example, 7 cards with a capacity of 12 reads BOX ( 7 / 12 ).
    /// </summary>
    public void UpdateInventory()
    {
        if (_selectedItem != null)
        {
            UpdateStatInfo(_selectedItem.BaseObj);
            UpdateMainInfo(_selectedItem.BaseObj);
            UpdateSideInfo(_selectedItem.BaseObj);

            _selectedItem.UpdateMainInfo();
        }

        _boxCntLabel.text = "BOX ( " + _itemList.Count + " / " + (_maxBoxCnt + Singleton<PlayerData>.Instance.MyPlusInventoryCnt).ToString() + " )";
    }

    void Update()
    {
        // Escape closes the inventory only when UIManager has neither a parent popup nor an end
        // popup in use.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(Singleton<UIManager>.Instance.UsingParentPopUp == false && Singleton<UIManager>.Instance.UsingEndPopUp == false)
            {
                Singleton<UIManager>.Instance.DeActivePopUp("UnitInventory");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            }
        }
    }

    /// <summary>
    /// Creates a card from a live tower object, copies its base data and then the stats noted
    /// below, and saves the inventory; it does not touch the new-card counter.
    /// </summary>
    public void AddItem(GameObject tower)
    {
        GameObject itemObj = Instantiate(Resources.Load("UI/Prefabs/UnitInvenItem")) as GameObject;

        BaseTower towerInfo = tower.GetComponent<BaseTower>();
        string towerName = towerInfo.GetTowerName();
        int towerNumber = towerInfo.TowerNumber;
        int towerClass = towerInfo.GetClass();
        string towerExplan = towerInfo.TowerExplan;
        string buffExplan = towerInfo.BuffExplan;
        string atkType = towerInfo.GetAtkType();
        AbilityStat tempStat = towerInfo.GetComponent<AbilityStat>();

        itemObj.GetComponent<UnitInventoryItem>().InitUnitInvenItem(towerNumber, towerName, towerClass, towerExplan, buffExplan, atkType, tempStat);
        // CopyAbil leaves out what the class and awakening add, so they are carried over here.
        AbilityStat cardStat = itemObj.GetComponent<UnitInventoryItem>().BaseObj.Ability;
        cardStat.AddMultiStat("Upgrade", "Upgrade", tempStat.GetMultiStat("Upgrade"));
        cardStat.AddPlusStat("AtkSpd", "Upgrade", (float)tempStat.GetPlusStat("AtkSpd", "Upgrade"));
        // Must follow InitUnitInvenItem because it reads AwakenCnt from the card's own stat; for
        // example, AwakenCnt 3 adds a GemStatus multiplier of 1.2.
        cardStat.AddMultiStat("GemStatus", "Awaken", 0.4 * cardStat.AwakenCnt);

        // Setting the parent keeps the world scale, so the local scale is reset to 1 before
        // Reposition lays the card out in the table.
        itemObj.transform.parent = _ItemParent;
        itemObj.transform.localScale = new Vector3(1, 1, 1);
        _ItemParent.GetComponent<UITable>().Reposition();
        _itemList.Add(itemObj.GetComponent<UnitInventoryItem>());

        Singleton<PlayerData>.Instance.SaveUnitInventory();
    }
    /// <summary>
    /// Builds a card from prefab number tn with the given enchant count, awaken count and the
    /// string passed on to SettingAbilty, then returns its BaseTower. Unlike the other overloads,
    /// it neither saves the inventory nor counts as new.
    /// </summary>
    public BaseTower AddItem(int tn, int enchantCnt, string str, int awakenCnt = 0)
    {
        GameObject itemObj = Instantiate(Resources.Load("UI/Prefabs/UnitInvenItem")) as GameObject;
        GameObject newTower = Resources.Load("Tower/TowerPrefabs/Tower_" + tn) as GameObject;

        BaseTower towerInfo = newTower.GetComponent<BaseTower>();
        string towerName = towerInfo.GetTowerName();
        int towerNumber = towerInfo.TowerNumber;
        int towerClass = towerInfo.GetClass();
        string towerExplan = towerInfo.TowerExplan;
        string buffExplan = towerInfo.BuffExplan;
        string atkType = towerInfo.GetAtkType();
        AbilityStat tempStat = towerInfo.GetComponent<AbilityStat>();

        itemObj.GetComponent<UnitInventoryItem>().InitUnitInvenItem(towerNumber, towerName, towerClass, towerExplan, buffExplan, atkType, tempStat);
        // EnchantCnt is set before SettingAbilty, which receives the same count.
        itemObj.GetComponent<UnitInventoryItem>().BaseObj.Ability.EnchantCnt = enchantCnt;
        itemObj.GetComponent<UnitInventoryItem>().BaseObj.SettingAbilty(str, enchantCnt, false, awakenCnt);

        itemObj.transform.parent = _ItemParent;
        itemObj.transform.localScale = new Vector3(1, 1, 1);
        _ItemParent.GetComponent<UITable>().Reposition();
        _itemList.Add(itemObj.GetComponent<UnitInventoryItem>());
        itemObj.GetComponent<UnitInventoryItem>().UpdateMainInfo();
        return itemObj.GetComponent<UnitInventoryItem>().BaseObj;
    }

    /// <summary>
    /// Adds a card for a random prefab. It counts as new, updates the badge text with the running
    /// count, and saves.
    /// </summary>
    public void AddItem()
    {
        GameObject itemObj = Instantiate(Resources.Load("UI/Prefabs/UnitInvenItem")) as GameObject;
        // The int overload of Random.Range excludes its upper bound, so prefab numbers 0 to 54 are
        // drawn.
        GameObject newTower = Resources.Load("Tower/TowerPrefabs/Tower_" + Random.Range(0, 55)) as GameObject;

        BaseTower towerInfo = newTower.GetComponent<BaseTower>();
        string towerName = towerInfo.GetTowerName();
        int towerNumber = towerInfo.TowerNumber;
        int towerClass = towerInfo.GetClass();
        string towerExplan = towerInfo.TowerExplan;
        string buffExplan = towerInfo.BuffExplan;
        string atkType = towerInfo.GetAtkType();
        AbilityStat tempStat = towerInfo.GetComponent<AbilityStat>();

        itemObj.GetComponent<UnitInventoryItem>().InitUnitInvenItem(towerNumber, towerName, towerClass, towerExplan, buffExplan, atkType, tempStat);

        itemObj.transform.parent = _ItemParent;
        itemObj.transform.localScale = new Vector3(1, 1, 1);
        _ItemParent.GetComponent<UITable>().Reposition();
        _itemList.Add(itemObj.GetComponent<UnitInventoryItem>());
        _newCnt++;
        _newCntObj.SetActive(true);
        _newCntObj.transform.Find("Label").GetComponent<UILabel>().text = _newCnt.ToString();

        Singleton<PlayerData>.Instance.SaveUnitInventory();
    }

    /// <summary>
    /// The square is placed at the card's current world position and does not follow the card if a
    /// later Reposition moves it.
    /// </summary>
    public void PickItem(UnitInventoryItem item)
    {
        _selectedItem = item;

        _selectSquare.SetActive(true);
        _selectSquare.transform.position = _selectedItem.transform.position;

        UpdateInventory();
    }

    /// <summary>
    /// True while the selected card's enchant count is below its class cap: classes 0 and 1 cap at
    /// 10, classes 2 and 3 at 15, class 4 at 100, and others at 0. For example, class 0 at +9 gives
    /// true and at +10 gives false; no selection gives false.
    /// </summary>
    public bool CompareEnchant()
    {
        if (_selectedItem == null)
        {
            return false;
        }
        
        int maxEnchant = 0;
        switch (_selectedItem.BaseObj.GetClass())
        {
            case 0:
                maxEnchant = 10;
                break;
            case 1:
                maxEnchant = 10;
                break;
            case 2:
                maxEnchant = 15;
                break;
            case 3:
                maxEnchant = 15;
                break;
            case 4:
                maxEnchant = 100;
                break;
            default:
                break;
        }

        if (maxEnchant > _selectedItem.BaseObj.Ability.EnchantCnt)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Passes the selected card's number, enchant count, class name and ability to TowerManager to
    /// build a team unit for tp, then removes the card without sorting; it needs a selected card.
    /// </summary>
    public GameObject ExportItem(GameObject tp)
    {
        GameObject dummyUnit = Singleton<TowerManager>.Instance.TransInvenToTeam(tp,_selectedItem.BaseObj.TowerNumber, _selectedItem.BaseObj.Ability.EnchantCnt, _selectedItem.BaseObj.GetClassName(), _selectedItem.BaseObj.Ability);
        
        DeleteItem(false);

        Singleton<PlayerData>.Instance.SaveUnitInventory();

        return dummyUnit;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, and Unity's null comparison turns true only
    /// after that. This waits one frame at a time until the deleted card is gone, because
    /// repositioning earlier would still lay it out. It then selects the first card if any remain.
    /// </summary>
    public IEnumerator SortInven()
    {
        while (true)
        {
            if (_deleteItem == null)
            {
                _ItemParent.GetComponent<UITable>().Reposition();

                if (_itemList.Count > 0)
                {
                    PickItem(_itemList[0]);
                }
                break;
            }
            yield return null;
        }
	}

    /// <summary>
    /// Resets the detail panel to empty placeholders, hides every potential slot, and refreshes the
    /// box count.
    /// </summary>
    public void InitSelectInfo()
    {
        _selectSquare.SetActive(false);
        _selectStatDmg.text = "0";
        _selectStatSpd.text = "0";
        _selectStatRange.text = "0";
        _selectStatCriPer.text = "0";
        _selectStatCriDmg.text = "0";

        _selectUnitSprite.spriteName = "screen_dimmed";
        _selectUnitEleSprite.spriteName = "check_square_off";
        _selectUnitEleLabel.text = string.Empty;
        _selectUnitClass.text = "[FFFFFF][        ]";
        _selectUnitClass.gradientTop = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        _selectUnitClass.gradientBottom = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        _selectUnitName.text = string.Empty;
        _selectUnitEnchantCnt.text = "0";

        _selectUnitMaxEnchant.enabled = false;

        _potenSelectSprite.enabled = false;
        _potenExplanLabel.text = string.Empty;

        _baseAttackLabel.text = string.Empty;

        for (int i = 0; i < _potenSlot.Length; i++)
        {
            _potenSlot[i]._obj.SetActive(false);
        }

        _boxCntLabel.text = "BOX ( " + _itemList.Count + " / " + (_maxBoxCnt + Singleton<PlayerData>.Instance.MyPlusInventoryCnt).ToString() + " )";

    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift entries not yet visited; unlike DeleteItem, it
    /// neither saves nor resets the panel.
    /// </summary>
    public void ClearItem()
    {
        for (int i = _itemList.Count - 1; i >= 0; i--)
        {
            _itemList[i].DeleteItem();
            Destroy(_itemList[i].gameObject);
            _itemList.RemoveAt(i);
        }
        _selectedItem = null;
    }

    /// <summary>
    /// Removes the selected card, if any, and clears the selection. Without sort, when cards
    /// remain, nothing is selected until the next PickItem. With sort, SortInven picks the first
    /// card once the destroyed one is gone.
    /// </summary>
    public void DeleteItem(bool sort = false)
    {
        if (_selectedItem != null)
        {
            for (int i = _itemList.Count - 1; i >= 0; i--)
            {
                if (_itemList[i] == _selectedItem)
                {
                    _itemList[i].DeleteItem();
                    Destroy(_itemList[i].gameObject);
                    // Kept so SortInven can wait until the destroyed object compares equal to
                    // null.
                    _deleteItem = _itemList[i];
                    _selectedItem = null;
                    _itemList.RemoveAt(i);

                    if (sort)
                    {
                        // Started by method name, so this string must match SortInven if the
                        // method is renamed.
                        StartCoroutine("SortInven");
                    }

                    // An empty list blanks the detail panel, since no card is left to show.
                    if (_itemList.Count == 0)
                    {
                        InitSelectInfo();
                    }

                    Singleton<PlayerData>.Instance.SaveUnitInventory();
                    break;
                }
            }
        }
    }
}
