/*
 * Drives a stage-selection popup with four difficulty tabs. Each tab lists stage entries built
 * from prefabs, and a side panel shows the chosen entry's monster stats, drop items and entry
 * cost. Awake finds the tab panels and fills one list per difficulty in _itemDic, parenting each
 * entry under its tab's table; it then caches the side-panel widgets, selects the first Normal
 * entry and hides the window. The left/right handlers cycle the repeat count and the difficulty; a
 * difficulty change swaps the visible panel and reselects that tab's first entry through
 * SetSelectItem, which refreshes every side-panel widget. CheckCost charges gold only for Special
 * entries, scaled by the repeat count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The widget references below stay null until Awake resolves them by hierarchy path. Every update
/// method writes through them, so none of those methods may run before Awake has cached them.
/// </summary>
public class NormalModeWindow : BaseUI
{
    // select object.
    GameObject _selectObj = null;

    // monster sprite & label.
    UISprite _monSprite = null;
    /// <summary>
    /// Name, HP, speed and attack labels are filled only by UpdateDetailInfo, from whichever entry
    /// is currently selected.
    /// </summary>
    UILabel _monNameLabel = null;
    UILabel _monHpLabel = null;
    UILabel _monMoveSpeedLabel = null;
    UILabel _monAtkLabel = null;

    // difficuty cnt & cost.
    UILabel _difficultyLabel = null;
    /// <summary>
    /// Shows _repeatCnt. It is rewritten by Awake and UpdateRepeatCnt but not by the RepeatCnt
    /// setter, so assigning through the property leaves this text unchanged.
    /// </summary>
    UILabel _repeatCntLabel = null;

    /// <summary>
    /// Cost text. SetSelectItem writes the free-entry text here when the selected entry's Cost is
    /// zero.
    /// </summary>
    UILabel _costLabel = null;
    /// <summary>
    /// Coin icon beside the cost text; SetSelectItem sets it for a nonzero cost and sets its sprite
    /// name to an empty string for a zero cost.
    /// </summary>
    UISprite _costSprite = null;

    /// <summary>
    /// The entry whose details the side panel currently shows. It is null only until Awake calls
    /// SetSelectItem; UpdateDropItem and UpdateDetailInfo do nothing while it is null.
    /// </summary>
    private NormalModeItem _selectItem = null;

    // item list.
    private Dictionary<string, List<NormalModeItem>> _itemDic = new Dictionary<string, List<NormalModeItem>>();
    /// <summary>
    /// Tab roots in the order Normal, Hard, Nightmare, Special, so an index here equals the
    /// matching Difficult value and _difficultyCnt. Each panel's first child holds the UITable that
    /// the entries are parented under. The dictionary above uses the same four names as keys, one
    /// list per tab, in insertion order.
    /// </summary>
    private List<GameObject> _panelList = new List<GameObject>();
    /// <summary>
    /// Current tab index. It starts at 0, matching the Normal panel that Awake leaves visible, and
    /// UpdateDifficulty's wrap-around keeps it within 0..3 when it starts there.
    /// </summary>
    private int _difficultyCnt = 0;
    /// <summary>
    /// Values double as indexes into _panelList and as switch labels in UpdateDifficulty. Hell has
    /// value 4, which is past the four panels; the wrap in UpdateDifficulty keeps the index within
    /// 0..3.
    /// </summary>
    enum Difficult { Normal, Hard, Nightmare, Special, Hell }

    // drop Item slot...
    private ItemSlot[] _dropItemSlot = new ItemSlot[4];
    /// <summary>
    /// Cached widgets for one drop-item slot. It is a struct held in an array, so Awake's
    /// assignments to _dropItemSlot[i] fields write into the array element itself rather than into
    /// a temporary copy.
    /// </summary>
    struct ItemSlot
    {
        public GameObject _slotObj;
        /// <summary>
        /// Tooltip component on the slot root; UpdateDropItem sets its Text to the drop item's
        /// ItemExplan.
        /// </summary>
        public ToolTipObject _tooltip;
        /// <summary>
        /// Icon whose sprite name is taken from the drop item's SpriteName.
        /// </summary>
        public UISprite _itemSprite;
        /// <summary>
        /// Count label. UpdateDropItem writes to it only when the drop item's count is positive.
        /// </summary>
        public UILabel _itemCnt;
    }

    // repeatCnt.
    private int _repeatCnt = 1;

    // Property.
    public NormalModeItem SelectItem
    {
        get { return _selectItem; }
    }
    public int DifficultyCnt
    {
        get { return _difficultyCnt; }
        // The setter only stores the raw value, with no wrap, panel switch or label refresh. The
        // visible tab, label and selection change only through UpdateDifficulty.
        set { _difficultyCnt = value; }
    }
    /// <summary>
    /// Repeat count, starting at 1. UpdateRepeatCnt keeps it between 1 and 5 plus PlayerData's
    /// MyPlusRepeatCnt, and CheckCost multiplies a Special entry's cost by it.
    /// </summary>
    public int RepeatCnt
    {
        get { return _repeatCnt; }
        // Stores without a range check or a refresh of _repeatCntLabel.
        set { _repeatCnt = value; }
    }

    /// <summary>
    /// Fills the four slots in order from the selected entry's DropItemList. Slot i shows drop i
    /// when one exists and is hidden otherwise, so an entry with two drops shows slots 1 and 2 and
    /// hides 3 and 4. Drops past the fourth are not shown anywhere.
    /// </summary>
    public void UpdateDropItem()
    {
        // With no selection the slots keep whatever state they had; Awake starts them all hidden
        // and then selects an entry.
        if (_selectItem != null)
        {
            // The fixed bound of 4 matches the length of _dropItemSlot.
            for(int i = 0; i < 4; ++i)
            {
                // Slot i is used only while i is below the drop count; every slot at or past the
                // count is hidden in the else branch.
                if(i < _selectItem.DropItemList.Count)
                {
                    // Reactivated on every refresh, because a previously selected entry with fewer
                    // drops may have hidden this slot.
                    _dropItemSlot[i]._slotObj.SetActive(true);
                    _dropItemSlot[i]._itemSprite.spriteName = _selectItem.DropItemList[i].SpriteName;
                    _dropItemSlot[i]._tooltip.Text = _selectItem.DropItemList[i].ItemExplan;

                    // Only positive counts are written to the label.
                    if (_selectItem.DropItemList[i].ItemCnt > 0)
                        _dropItemSlot[i]._itemCnt.text = _selectItem.DropItemList[i].ItemCnt.ToString();
                }
                else
                    _dropItemSlot[i]._slotObj.SetActive(false);
            }
        }
    }

    // update information.
    public void UpdateDetailInfo()
    {
        // Formats monster HP in Korean myriad units. Values of 10^8 and up use 억 (10^8) with a 만
        // (10^4) remainder; smaller values use 만 with a remainder in ones. Speed, attack, name and
        // sprite are copied over as they are.
        if (_selectItem != null)
        {
            // Both strings start empty and are overwritten in whichever branch runs.
            string result = string.Empty;
            string remain = string.Empty;
            // Casting the double HP to ulong drops any fraction before the integer division and
            // remainder below.
            ulong fullnumber = (ulong)_selectItem.MonHp;

            // Example: 2.5E+8 gives result 2 and remain 50000000 / 10000 = 5000, shown as '체력 : 2억
            // 5000만'. Exactly 5.0E+8 leaves a zero remainder and shows '체력 : 5억'.
            if (_selectItem.MonHp >= 1E+8d)
            {
                result = (fullnumber / 100000000ul).ToString();
                remain = ((fullnumber % 100000000ul) / 10000ul).ToString();

                // The test uses the full remainder below 10^8, so a round value such as 300000000
                // drops the 만 part entirely.
                _monHpLabel.text = ((fullnumber % 100000000ul) == 0) ? ("체력 : " + result + "억") : ("체력 : " + result + "억 " + remain + "만");
            }
            else if (_selectItem.MonHp < 1E+8d)
            {
                // Example: 16500 gives result 1 and remain 6500, shown as '체력 : 1만 6500'. A value
                // of 2500 gives result 0 and shows only '체력 : 2500'.
                result = (fullnumber / 10000ul).ToString();
                remain = (fullnumber % 10000ul).ToString();
                // A zero remainder is blanked, so a round value such as 30000 shows '체력 : 3만 '
                // instead of ending in '0'.
                remain = remain == "0" ? string.Empty : remain;

                // Below 10000 the 만 part would be 0, so only the remainder is shown.
                _monHpLabel.text = (fullnumber >= 10000) ? ("체력 : " + result + "만 " + remain) : ("체력 : " + remain);
            }

            // Speed and attack are appended with default string conversion, without the 억/만
            // grouping used for HP.
            _monMoveSpeedLabel.text = "이동 속도 : " + _selectItem.MoveSpd;
            _monAtkLabel.text = "공격력 : " + _selectItem.MonAtk;

            // Name and sprite name are copied without any formatting.
            _monNameLabel.text = _selectItem.MonName;
            _monSprite.spriteName = _selectItem.MonSpriteName;
        }
    }

    // right : true, left : false.
    public void UpdateRepeatCnt(bool right)
    {
        // Wraps the count between 1 and 5 + P, where P is PlayerData's MyPlusRepeatCnt. Stepping
        // left at 1 first jumps to 6 + P, so the decrement below lands on 5 + P. Stepping right at
        // 5 + P first jumps to 0, so the increment lands on 1. With P = 0: 1 left gives 5, 5 right
        // gives 1, and 3 right gives 4.
        if (_repeatCnt == 1 && right == false)
            _repeatCnt = 6 + Singleton<PlayerData>.Instance.MyPlusRepeatCnt;
        else if (_repeatCnt == (5 + Singleton<PlayerData>.Instance.MyPlusRepeatCnt) && right == true)
            _repeatCnt = 0;

        // The prefix operator already changes _repeatCnt; the assignment stores that same value
        // back.
        _repeatCnt = right ? ++_repeatCnt : --_repeatCnt;
        _repeatCntLabel.text = _repeatCnt.ToString();
    }

    // right : true, left : false.
    public void UpdateDifficulty(bool right)
    {
        // Wraps the tab index the same way. Left at 0 jumps to 4 and decrements to 3 (Special);
        // right at 3 jumps to -1 and increments to 0 (Normal). Every other value simply steps by
        // one.
        if (_difficultyCnt == 0 && right == false)
            _difficultyCnt = 4;
        else if (_difficultyCnt == 3 && right == true)
            _difficultyCnt = -1;

        // As in UpdateRepeatCnt, the prefix operator performs the step. A value that starts in
        // 0..3 stays in 0..3.
        _difficultyCnt = right ? ++_difficultyCnt : --_difficultyCnt;

        // Exactly one panel stays active, the one whose index equals the new tab. The panel order
        // in Awake must therefore match the Difficult order.
        for(int i = 0; i < _panelList.Count; ++i)
        {
            if (_difficultyCnt == i)
                _panelList[i].SetActive(true);
            else
                _panelList[i].SetActive(false);
        }

        // Each tab sets its coloured label, where the bracketed hex prefix is NGUI's inline colour
        // tag. It then reselects the first entry of that tab's list, which requires the list to be
        // non-empty.
        switch (_difficultyCnt)
        {
            case (int)Difficult.Normal:
                _difficultyLabel.text = "[FFFFFF]Normal";
                // Reselecting moves the marker into the newly shown panel and refreshes the
                // monster info, drop slots and cost for that tab.
                SetSelectItem(_itemDic["Normal"][0]);
                break;
            case (int)Difficult.Hard:
                _difficultyLabel.text = "[FF0000]Hard";
                SetSelectItem(_itemDic["Hard"][0]);
                break;
            case (int)Difficult.Nightmare:
                _difficultyLabel.text = "[A613DB]Nightmare";
                SetSelectItem(_itemDic["Nightmare"][0]);
                break;
            case (int)Difficult.Special:
                _difficultyLabel.text = "[FFB900]Special";
                SetSelectItem(_itemDic["Special"][0]);
                break;
            case (int)Difficult.Hell:
                _difficultyLabel.text = "Hell";
                break;
        }
    }

    // find item.
    public NormalModeItem FindItem(string type, int number)
    {
        // Returns entry number from the list named type, or null when number is at or past the
        // list's end. An unknown type throws KeyNotFoundException from the dictionary indexer, and
        // a negative number throws from the list indexer. A null result must not be passed on to
        // SetSelectItem.
        if (number < _itemDic[type].Count)
            return _itemDic[type][number];
        else
            return null;
    }

    // set select item.
    public void SetSelectItem(NormalModeItem item)
    {
        // Stores the entry and refreshes the whole side panel. item must not be null, because its
        // transform is read right away.
        _selectItem = item;
        // Reparents the marker to the entry's grandparent. Each entry sits under a panel's table
        // child, so this is the panel itself, which makes the marker show and hide together with
        // that tab.
        _selectObj.transform.parent = _selectItem.transform.parent.parent;
        // The world position is copied after reparenting, so the marker lands on the entry
        // whatever its new parent's transform is.
        _selectObj.transform.position = _selectItem.transform.position;

        // Both refreshes read _selectItem, which is why it is assigned before they run.
        UpdateDetailInfo();
        UpdateDropItem();

        // A zero cost shows the free-entry text '없 음' and clears the coin icon; any other cost
        // goes through the formatting below.
        if (_selectItem.Cost != 0)
        {
            // Uses the same 억/만 split as UpdateDetailInfo, but works directly on the ulong cost
            // with no conversion from double.
            string result = string.Empty;
            string remain = string.Empty;
            ulong fullnumber = _selectItem.Cost;

            // Example: 3000000000 gives result 30 with a zero remainder and shows '30억', while
            // 150000000 would show '1억 5000만'.
            if (_selectItem.Cost >= 100000000ul)
            {
                result = (fullnumber / 100000000ul).ToString();
                remain = ((fullnumber % 100000000ul) / 10000ul).ToString();

                _costLabel.text = ((fullnumber % 100000000ul) == 0) ? (result + "억") : (result + "억 " + remain + "만");
            }

            // Every nonzero cost shows the coin icon.
            _costSprite.spriteName = "status_icon_coin";
        }
        else
        {
            // Free-entry text shown in the cost label when Cost is zero.
            _costLabel.text = "없 음";
            _costSprite.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Builds the twenty Normal entries. Each block instantiates the entry prefab and initialises
    /// it. It then attaches two drops, MaterialItem0 with its prefab count and MaterialItem2 with a
    /// count rising from 3 to 9 down the list. Finally it appends the entry to the Normal list and
    /// parents it under panel 0's table, so FindItem's numbers follow this insertion order.
    /// </summary>
    private void InitItemList()
    {
        // Each Instantiate makes a new copy, so every entry owns its own drop-item instances
        // rather than sharing one.
        NormalModeItem normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
        // The first argument is the same string as the _itemDic key the entry is added to below;
        // the remaining values are passed to the entry as they stand.
        normalItem.InitItem("Normal", "슬라임 습지대 1", "Stage1", "슬라임", 1, 1.0E+3d, 3, 1, "Stage1mon", "Stage1boss", 100, 0);
        // The first drop is added with the count its prefab already carries.
        MaterialItem matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
        normalItem.AddItem(matItem, true);
        matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
        // The count is set before AddItem, so the entry receives the drop already carrying it.
        matItem.ItemCnt = 3;
        normalItem.AddItem(matItem, true);
        // Adding to the list makes the entry reachable by FindItem and by UpdateDifficulty, which
        // reads index 0.
        _itemDic["Normal"].Add(normalItem);
        // Assigning transform.parent keeps the instance's world position; the single Reposition
        // call after the last entry lays all entries out.
        normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "슬라임 습지대 2", "Stage2", "슬라임 병사", 2, 2.5E+3d, 3, 1, "Stage2mon", "Stage2boss", 200, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 3;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "유령의 숲", "Stage3", "하급 유령", 3, 5.0E+3d, 3, 1, "Stage3mon", "Stage3boss", 300, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 3;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "깊 은 숲", "Tower_501", "슬라임 킹", 4, 7.5E+3d, 3, 1, "Stage4mon", "Stage4boss", 400, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 4;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "잊혀진 도시", "Stage5", "중급 유령", 5, 1.0E+4d, 3, 1, "Stage5mon", "Stage5boss", 500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 4;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "전사의 무덤", "Stage6", "악마 전사", 6, 1.65E+4d, 3, 1, "Stage6mon", "Stage6boss", 600, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 4;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "지옥 문앞", "Tower_500", "까마귀", 7, 2.2E+4d, 3, 1, "Stage7mon", "Stage7boss", 700, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 5;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "지옥 풀숲1", "Stage8", "레이쓰", 8, 3.0E+4d, 3, 1, "Stage8mon", "Stage8boss", 800, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 5;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "지옥 풀숲2", "Stage9", "보라뱀", 9, 4.0E+4d, 3, 1, "Stage9mon", "Stage9boss", 900, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 5;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "버려진 집", "Stage10", "미 믹", 10, 5.0E+4d, 3, 1, "Stage10mon", "Stage10boss", 1000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 6;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "죽은자의 산", "Stage11", "지옥 까마귀", 11, 6.5E+4d, 3, 1, "Stage11mon", "Stage11boss", 1200, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 6;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "지옥무덤", "Stage12", "지옥사신", 12, 8.45E+4d, 3, 1, "Stage12mon", "Stage12boss", 1450, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 6;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "지옥 풀숲3", "Stage13", "독뱀", 13, 1.09E+5d, 3, 1, "Stage13mon", "Stage13boss", 1700, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 7;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "해골왕의 성1", "Stage14", "스컬나이트", 14, 1.43E+5d, 3, 1, "Stage14mon", "Stage14boss", 2050, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 7;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "해골왕의 성2", "Stage15", "거대 미믹", 15, 1.86E+5d, 3, 1, "Stage15mon", "Stage15boss", 2500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 7;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "해골왕의 성3", "Stage16", "인큐버스", 16, 2.41E+5d, 3, 1, "Stage16mon", "Stage16boss", 3000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 8;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "메마른 평야1", "Stage17", "녹색 선인장", 17, 3.12E+5d, 3, 1, "Stage17mon", "Stage17boss", 3600, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 8;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "뒤틀린 나무숲", "Stage18", "앤트", 18, 4.03E+5d, 3, 1, "Stage18mon", "Stage18boss", 4300, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 8;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "메마른 평야2", "Stage19", "와일드 보어", 19, 5.2E+5d, 3, 1, "Stage19mon", "Stage19boss", 5100, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 9;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		normalItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		normalItem.InitItem("Normal", "마계 입구", "Stage20", "빅웜", 20, 6.8E+5d, 3, 1, "Stage20mon", "Stage20boss", 6000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		normalItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 9;
		normalItem.AddItem(matItem, true);
		_itemDic["Normal"].Add(normalItem);
		normalItem.transform.parent = _panelList[0].transform.GetChild(0);

		// Runs once, after all twenty children are attached, so the table lays them out in one
		// pass. Normal's panel is left active because it is the starting tab.
		_panelList[0].transform.GetChild(0).GetComponent<UITable>().Reposition();
    }
    /// <summary>
    /// Follows the same pattern for the Hard list on panel 1: twenty entries whose MaterialItem2
    /// counts rise from 10 to 19. The panel is hidden once it has been laid out.
    /// </summary>
    private void InitHardModeList()
    {
		// Hard entries repeat the Normal stage names and use their own HardStage strings and
		// per-entry numbers.
		NormalModeItem hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "슬라임 습지대 1", "Stage1", "슬라임", 1, 1.0E+6d, 5, 3, "HardStage1mon", "HardStage1boss", 7000, 0);
		MaterialItem matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 10;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "슬라임 습지대 2", "Stage2", "슬라임 병사", 2, 1.3E+6d, 5, 3, "HardStage2mon", "HardStage2boss", 8400, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 10;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "유령의 숲", "Stage3", "하급 유령", 3, 1.6E+6d, 5, 3, "HardStage3mon", "HardStage3boss", 10000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 11;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "깊 은 숲", "Tower_501", "슬라임 킹", 4, 2.1E+6d, 5, 3, "HardStage4mon", "HardStage4boss", 12500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 11;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "잊혀진 도시", "Stage5", "중급 유령", 5, 2.7E+6d, 5, 3, "HardStage5mon", "HardStage5boss", 15500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 12;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "전사의 무덤", "Stage6", "악마 전사", 6, 3.5E+6d, 5, 3, "HardStage6mon", "HardStage6boss", 18800, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 12;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "지옥 문앞", "Tower_500", "까마귀", 7, 5.0E+6d, 5, 3, "HardStage7mon", "HardStage7boss", 22500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 13;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "지옥 풀숲1", "Stage8", "레이쓰", 8, 7.0E+6d, 5, 3, "HardStage8mon", "HardStage8boss", 27000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 14;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "지옥 풀숲2", "Stage9", "보라뱀", 9, 10.0E+6d, 5, 3, "HardStage9mon", "HardStage9boss", 32500, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 14;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "버려진 집", "Stage10", "미 믹", 10, 14.0E+6d, 5, 3, "HardStage10mon", "HardStage10boss", 38800, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 15;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "죽은자의 산", "Stage11", "지옥 까마귀", 11, 21.0E+6d, 5, 3, "HardStage11mon", "HardStage11boss", 46000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 16;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "지옥 무덤", "Stage12", "지옥사신", 12, 32.0E+6d, 5, 3, "HardStage12mon", "HardStage12boss", 56000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 16;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "지옥 풀숲3", "Stage13", "독뱀", 13, 50.0E+6d, 5, 3, "HardStage13mon", "HardStage13boss", 67000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 16;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "해골왕의 성1", "Stage14", "스컬나이트", 14, 75.0E+6d, 5, 3, "HardStage14mon", "HardStage14boss", 80000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 17;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "해골왕의 성2", "Stage15", "거대 미믹", 15, 100.0E+6d, 5, 3, "HardStage15mon", "HardStage15boss", 97000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 17;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "해골왕의 성3", "Stage16", "인큐버스", 16, 150.0E+6d, 5, 3, "HardStage16mon", "HardStage16boss", 116000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 18;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "메마른 평야1", "Stage17", "녹색 선인장", 17, 200.0E+6d, 5, 3, "HardStage17mon", "HardStage17boss", 133000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 18;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "뒤틀린 나무숲", "Stage18", "앤트", 18, 250.0E+6d, 5, 3, "HardStage18mon", "HardStage18boss", 153000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 18;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "메마른 평야2", "Stage19", "와일드 보어", 19, 300.0E+6d, 5, 3, "HardStage19mon", "HardStage19boss", 176000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 19;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		hardItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		hardItem.InitItem("Hard", "마계 입구", "Stage20", "빅웜", 20, 400.0E+6d, 5, 3, "HardStage20mon", "HardStage20boss", 202000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		hardItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 19;
		hardItem.AddItem(matItem, true);
		_itemDic["Hard"].Add(hardItem);
		hardItem.transform.parent = _panelList[1].transform.GetChild(0);

		// Layout runs while the panel is still active, before the line below hides it.
		_panelList[1].transform.GetChild(0).GetComponent<UITable>().Reposition();
		// Hidden so that only the Normal panel shows at start; UpdateDifficulty reactivates it
		// when this tab is chosen.
		_panelList[1].SetActive(false);
    }
    /// <summary>
    /// Follows the same pattern for the Nightmare list on panel 2: twenty entries whose
    /// MaterialItem2 counts rise from 20 to 30.
    /// </summary>
    private void InitNightmareModeList()
    {
		NormalModeItem nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "슬라임 습지대 1", "Stage1", "슬라임", 1, 500.0E+6d, 5, 3, "NightmareStage1mon", "NightmareStage1boss", 223000, 0);
		MaterialItem matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 20;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "슬라임 습지대 2", "Stage2", "슬라임 병사", 2, 600.0E+6d, 5, 3, "NightmareStage2mon", "NightmareStage2boss", 248000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 20;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "유령의 숲", "Stage3", "하급 유령", 3, 700.0E+6d, 5, 3, "NightmareStage3mon", "NightmareStage3boss", 269000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 21;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "깊 은 숲", "Tower_501", "슬라임 킹", 4, 800.0E+6d, 5, 3, "NightmareStage4mon", "NightmareStage4boss", 293000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 21;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "잊혀진 도시", "Stage5", "중급 유령", 5, 1000.0E+6d, 5, 3, "NightmareStage5mon", "NightmareStage5boss", 317000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 22;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "전사의 무덤", "Stage6", "악마 전사", 6, 1200.0E+6d, 5, 3, "NightmareStage6mon", "NightmareStage6boss", 340000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 22;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "지옥 문앞", "Tower_500", "까마귀", 7, 1400.0E+6d, 5, 3, "NightmareStage7mon", "NightmareStage7boss", 360000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 23;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "지옥 풀숲1", "Stage8", "레이쓰", 8, 1600.0E+6d, 5, 3, "NightmareStage8mon", "NightmareStage8boss", 380000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 23;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "지옥 풀숲2", "Stage9", "보라뱀", 9, 1800.0E+6d, 5, 3, "NightmareStage9mon", "NightmareStage9boss", 400000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 24;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "버려진 집", "Stage10", "미 믹", 10, 2000.0E+6d, 5, 3, "NightmareStage10mon", "NightmareStage10boss", 420000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 25;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "죽은자의 산", "Stage11", "지옥 까마귀", 11, 2400.0E+6d, 5, 3, "NightmareStage11mon", "NightmareStage11boss", 440000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 25;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "지옥 무덤", "Stage12", "지옥사신", 12, 2900.0E+6d, 5, 3, "NightmareStage12mon", "NightmareStage12boss", 460000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 26;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "지옥 풀숲3", "Stage13", "독뱀", 13, 3400.0E+6d, 5, 3, "NightmareStage13mon", "NightmareStage13boss", 480000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 26;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "해골왕의 성1", "Stage14", "스컬나이트", 14, 4000.0E+6d, 5, 3, "NightmareStage14mon", "NightmareStage14boss", 500000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 26;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "해골왕의 성2", "Stage15", "거대 미믹", 15, 4700.0E+6d, 5, 3, "NightmareStage15mon", "NightmareStage15boss", 520000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 27;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "해골왕의 성3", "Stage16", "인큐버스", 16, 5400.0E+6d, 5, 3, "NightmareStage16mon", "NightmareStage16boss", 540000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 27;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "메마른 평야1", "Stage17", "녹색 선인장", 17, 6200.0E+6d, 5, 3, "NightmareStage17mon", "NightmareStage17boss", 560000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 28;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "뒤틀린 나무숲", "Stage18", "앤트", 18, 7100.0E+6d, 5, 3, "NightmareStage18mon", "NightmareStage18boss", 580000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 28;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "메마른 평야2", "Stage19", "와일드 보어", 19, 8000.0E+6d, 5, 3, "NightmareStage19mon", "NightmareStage19boss", 600000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 29;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		nightItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		nightItem.InitItem("Nightmare", "마계 입구", "Stage20", "빅웜", 20, 9000.0E+6d, 5, 3, "NightmareStage20mon", "NightmareStage20boss", 620000, 0);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem0") as GameObject).GetComponent<MaterialItem>();
		nightItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 30;
		nightItem.AddItem(matItem, true);
		_itemDic["Nightmare"].Add(nightItem);
		nightItem.transform.parent = _panelList[2].transform.GetChild(0);

		// Lays out the twenty Nightmare entries in one pass.
		_panelList[2].transform.GetChild(0).GetComponent<UITable>().Reposition();
		// Hidden until the Nightmare tab is chosen.
		_panelList[2].SetActive(false);
    }
    /// <summary>
    /// Builds the Special list on panel 3, which holds five entries with different drops:
    /// MaterialItem1, then MaterialItem6 with counts 3, 6, 10, 14 and 18. It is the only list built
    /// with a nonzero final InitItem argument, and CheckCost charges gold only for entries whose
    /// type is Special.
    /// </summary>
    private void InitSpecialModeList()
    {
		NormalModeItem specialItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		// 3000000000 is above int's maximum of 2147483647, so it is written as a ulong literal.
		specialItem.InitItem("Special", "슬라임 습지대 1", "Stage1", "슬라임", 1, 2.0E+8d, 6, 4, "SpecialStage1mon", "SpecialStage1boss", 1, 3000000000ul);
		// Special drops use MaterialItem1 and MaterialItem6 in place of the MaterialItem0 and
		// MaterialItem2 used by the other tabs.
		MaterialItem matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		specialItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 3;
		specialItem.AddItem(matItem, true);
		_itemDic["Special"].Add(specialItem);
		specialItem.transform.parent = _panelList[3].transform.GetChild(0);

		specialItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		specialItem.InitItem("Special", "슬라임 습지대 2", "Stage2", "슬라임 병사", 2, 5.0E+8d, 6, 4, "SpecialStage2mon", "SpecialStage2boss", 2, 6000000000ul);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		specialItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 6;
		specialItem.AddItem(matItem, true);
		_itemDic["Special"].Add(specialItem);
		specialItem.transform.parent = _panelList[3].transform.GetChild(0);

		specialItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		specialItem.InitItem("Special", "유령의 숲", "Stage3", "하급 유령", 3, 9.0E+8d, 6, 4, "SpecialStage3mon", "SpecialStage3boss", 3, 9000000000ul);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		specialItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 10;
		specialItem.AddItem(matItem, true);
		_itemDic["Special"].Add(specialItem);
		specialItem.transform.parent = _panelList[3].transform.GetChild(0);

		specialItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		specialItem.InitItem("Special", "깊 은 숲", "Tower_501", "슬라임 킹", 4, 1.4E+9d, 6, 4, "SpecialStage4mon", "SpecialStage4boss", 4, 12000000000ul);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		specialItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 14;
		specialItem.AddItem(matItem, true);
		_itemDic["Special"].Add(specialItem);
		specialItem.transform.parent = _panelList[3].transform.GetChild(0);

		specialItem = Instantiate(Resources.Load("UI/Prefabs/NormalModeItem") as GameObject).GetComponent<NormalModeItem>();
		specialItem.InitItem("Special", "잊혀진 도시", "Stage5", "중급 유령", 5, 2.0E+9d, 6, 4, "SpecialStage5mon", "SpecialStage5boss", 5, 15000000000ul);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		specialItem.AddItem(matItem, true);
		matItem = Instantiate(Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>();
		matItem.ItemCnt = 18;
		specialItem.AddItem(matItem, true);
		_itemDic["Special"].Add(specialItem);
		specialItem.transform.parent = _panelList[3].transform.GetChild(0);

        // Lays out the five Special entries.
        _panelList[3].transform.GetChild(0).GetComponent<UITable>().Reposition();
		// Hidden until the Special tab is chosen.
		_panelList[3].SetActive(false);
    }

	/// <summary>
	/// Setup order matters. Panels and dictionary keys must exist before the Init methods index
	/// them, and every widget, the marker and the slots must be cached before SetSelectItem writes
	/// to them.
	/// </summary>
	protected override void Awake()
    {
	
	  base.Awake();

      // Children are looked up by name; a renamed child makes Find return null, and then the
      // .gameObject access throws.
      _panelList.Add(transform.Find("Panel - Normal").gameObject);
      _panelList.Add(transform.Find("Panel - Hard").gameObject);
      _panelList.Add(transform.Find("Panel - Nightmare").gameObject);
      _panelList.Add(transform.Find("Panel - Special").gameObject);

      // Keys must match the strings used by the Init methods and UpdateDifficulty; Add throws if a
      // key repeats.
      _itemDic.Add("Normal", new List<NormalModeItem>());
      _itemDic.Add("Hard", new List<NormalModeItem>());
      _itemDic.Add("Nightmare", new List<NormalModeItem>());
      _itemDic.Add("Special", new List<NormalModeItem>());

      // Runs in the order Normal, Hard, Nightmare, Special; each method hides its own panel except
      // the Normal one.
      InitItemList();
      InitHardModeList();
      InitNightmareModeList();
      InitSpecialModeList();

		// Monster info and drop slots live under Side/Left; difficulty, repeat count and cost live
		// under Side/Right.
		_monSprite = transform.Find("Side").Find("Left").Find("MonsterMainInfo").Find("Sprite - Main").GetComponent<UISprite>();
		_monNameLabel = transform.Find("Side").Find("Left").Find("MonsterMainInfo").Find("Label - Name").GetComponent<UILabel>();
		_monHpLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - Hp").GetComponent<UILabel>();
		_monMoveSpeedLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - MoveSpeed").GetComponent<UILabel>();
		_monAtkLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - AtkDmg").GetComponent<UILabel>();

		_difficultyLabel = transform.Find("Side").Find("Right").Find("Difficulty").Find("RLBtn").Find("Label - Level").GetComponent<UILabel>();
		_repeatCntLabel = transform.Find("Side").Find("Right").Find("RepeatCnt").Find("RLBtn").Find("Label - Cnt").GetComponent<UILabel>();
		_costLabel = transform.Find("Side").Find("Right").Find("Cost").Find("Label - Cost").GetComponent<UILabel>();
		_costSprite = transform.Find("Side").Find("Right").Find("Cost").Find("Sprite - Cost").GetComponent<UISprite>();
		// Selection marker that SetSelectItem moves onto the chosen entry.
		_selectObj = transform.Find("Select").gameObject;

		// The starting label is plain 'Normal', without the colour tag that UpdateDifficulty adds
		// later.
		_difficultyLabel.text = "Normal";
		_repeatCntLabel.text = _repeatCnt.ToString();

		// Slots are named Slot1 to Slot4, so array index i maps to the child named 'Slot' + (i +
		// 1).
		for (int i = 0; i < _dropItemSlot.Length; ++i)
		{
			// The slot root doubles as the holder of the tooltip; the icon and count label are its
			// named children.
			_dropItemSlot[i]._slotObj = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).gameObject;
			_dropItemSlot[i]._tooltip = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).GetComponent<ToolTipObject>();
			_dropItemSlot[i]._itemSprite = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).Find("Sprite - Item").GetComponent<UISprite>();
			_dropItemSlot[i]._itemCnt = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).Find("Label - Cnt").GetComponent<UILabel>();
			// Starts hidden; SetSelectItem below shows only the slots the first entry uses.
			_dropItemSlot[i]._slotObj.SetActive(false);
		}

		// Selects the first Normal entry to match _difficultyCnt = 0, which also fills the labels,
		// drop slots and cost.
		SetSelectItem(_itemDic["Normal"][0]);

        // default setting.
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Returns whether play may proceed and charges gold as a side effect. For a Special entry the
    /// total is Cost × RepeatCnt; for example, cost 3000000000 with 3 repeats needs 9000000000
    /// gold. With enough gold the total is subtracted and the gold display refreshed; otherwise a
    /// message is shown and false is returned. Each true result for Special charges again, so call
    /// it once per start.
    /// </summary>
    public bool CheckCost()
    {
        // Only the Special type costs gold here; the check compares the string that Type()
        // returns.
        if (SelectItem.Type() == "Special")
        {
            // The subtraction below runs only when the total is at most MyGold.
            if (SelectItem.Cost * (ulong)RepeatCnt <= Singleton<PlayerData>.Instance.MyGold)
            {
                Singleton<PlayerData>.Instance.MyGold -= SelectItem.Cost * (ulong)RepeatCnt;
                // Refreshes the gold display after MyGold changes.
                Singleton<UIManager>.Instance.ExportUI("GoldUI").GetComponent<CurrentGoldUI>().UpdateGold();
                return true;
            }
            else
            {
                // Shown when gold is short; nothing is charged on this path.
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("입장비가 부족합니다.");
                return false;
            }
        }
        // Non-Special entries always pass without touching gold.
        return true;
    }

	/// <summary>
	/// Unity calls this each frame only while the window is active, so Escape closes the popup only
	/// while it is showing.
	/// </summary>
	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so holding Escape closes the
		// popup once.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Singleton<UIManager>.Instance.DeActivePopUp("NormalModeWindow");
			Singleton<SoundManager>.Instance.PlaySound("ClickSound");
		}
	}
}
