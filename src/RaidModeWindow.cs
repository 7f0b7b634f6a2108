/*
 * Raid selection popup that builds a fixed list of ten raid entries, lets one be selected, and
 * shows that raid's monster stats, drop items and remaining daily entries. Awake caches child
 * widgets, builds the entries with InitItem, selects the first one and hides the window.
 * SetSelectItem then drives UpdateDetailInfo and UpdateDropItem. RaidModeWindowBtn reads
 * SelectItem when a raid is launched and enforces the same 20-per-day limit that is displayed
 * here.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaidModeWindow : BaseUI {
    private Transform _itemParent;
    private GameObject _selectObj;
    private NormalModeItem _selectItem;
    /// <summary>
    /// Read by RaidModeWindowBtn's Spawn case to pass the chosen raid to ReadyGoUI.
    /// </summary>
    public NormalModeItem SelectItem {
        get { return _selectItem; }
    }
    /// <summary>
    /// Holds entries in build order, and index 0 is the default selection made in Awake.
    /// </summary>
    private List<NormalModeItem> _itemList = new List<NormalModeItem>();

    private UISprite _monSprite;
    private UILabel _monNameLabel, _monHpLabel, _monMoveSpeedLabel, _monAtkLabel, _costLabel, _dayEnterCntLabel;

    /// <summary>
    /// Four drop slots, matching the children "Slot1" to "Slot4", and UpdateDropItem fills at most
    /// this many.
    /// </summary>
    private ItemSlot[] _dropItemSlot = new ItemSlot[4];
    /// <summary>
    /// Because this is a struct, slots are filled in place through _dropItemSlot[i]; copying one
    /// into a local variable would change only the copy.
    /// </summary>
    private struct ItemSlot {
        public GameObject _slotObj;
        public ToolTipObject _tooltip;
        public UISprite _itemSprite;
        public UILabel _itemCnt;
    }

    protected override void Awake() {
        base.Awake();
        _itemParent = transform.Find("Panel").Find("ItemParent");
        // InitItem must run before SetSelectItem at the end of Awake, because _itemList[0] fails
        // on an empty list.
        InitItem();

        _monSprite = transform.Find("Side").Find("Left").Find("MonsterMainInfo").Find("Sprite - Main").GetComponent<UISprite>();
        _monNameLabel = transform.Find("Side").Find("Left").Find("MonsterMainInfo").Find("Label - Name").GetComponent<UILabel>();
        _monHpLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - Hp").GetComponent<UILabel>();
        _monMoveSpeedLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - MoveSpeed").GetComponent<UILabel>();
        _monAtkLabel = transform.Find("Side").Find("Left").Find("MonsterDetailInfo").Find("Label - AtkDmg").GetComponent<UILabel>();
        _dayEnterCntLabel = transform.Find("Side").Find("Right").Find("DayEnterCnt").Find("Label - Cnt").GetComponent<UILabel>();

        // The highlight marker that SetSelectItem moves onto the chosen entry.
        _selectObj = transform.Find("Panel").Find("Select").gameObject;

        for(int i = 0; i < _dropItemSlot.Length; i++) {
            // Child names are built from i + 1, so the hierarchy must use the one-based names
            // Slot1 to Slot4.
            _dropItemSlot[i]._slotObj = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).gameObject;
            _dropItemSlot[i]._tooltip = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).GetComponent<ToolTipObject>();
            _dropItemSlot[i]._itemSprite = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).Find("Sprite - Item").GetComponent<UISprite>();
            _dropItemSlot[i]._itemCnt = transform.Find("Side").Find("Left").Find("DropItemList").Find("Slot" + (i + 1).ToString()).Find("Label - Cnt").GetComponent<UILabel>();
            // Slots start hidden, and UpdateDropItem shows again only the ones that hold a drop.
            _dropItemSlot[i]._slotObj.SetActive(false);
        }

        // Runs only after the labels, the marker and the slots are cached, because SetSelectItem
        // writes to each of them. Deactivating last means the window later opens with the first
        // raid already shown.
        SetSelectItem(_itemList[0]);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Expects a non-null item, because its transform is read before the null checks inside the two
    /// update methods.
    /// </summary>
    public void SetSelectItem(NormalModeItem item) {
        _selectItem = item;
        _selectObj.transform.position = _selectItem.transform.position;
        UpdateDetailInfo();
        UpdateDropItem();
    }

    public void UpdateDropItem() {
        if(_selectItem != null) {
            for(int i = 0; i < 4; i++) {
                // Slots beyond the entry's drop count are hidden, and an entry with more than four
                // drops shows only the first four.
                if(i < _selectItem.DropItemList.Count) {
                    _dropItemSlot[i]._slotObj.SetActive(true);
                    _dropItemSlot[i]._itemSprite.spriteName = _selectItem.DropItemList[i].SpriteName;
                    _dropItemSlot[i]._tooltip.Text = _selectItem.DropItemList[i].ItemExplan;
                    // A count of zero leaves the label's previous text in place rather than
                    // clearing it.
                    if(_selectItem.DropItemList[i].ItemCnt > 0)
                        _dropItemSlot[i]._itemCnt.text = _selectItem.DropItemList[i].ItemCnt.ToString();
                }
                else _dropItemSlot[i]._slotObj.SetActive(false);
            }
        }
    }

    public void UpdateDetailInfo() {
        if(_selectItem != null) {
            string bignum = string.Empty, smallnum = string.Empty;
            // The ulong arithmetic uses integer division, so no flooring is needed: 4,000,000,000
            // gives "체력 : 40억" and 20,000,000,000 gives "체력 : 200억".
            ulong tempint = (ulong)_selectItem.MonHp;
            if(_selectItem.MonHp >= 100000000) {
                bignum = (tempint / 100000000).ToString();
                smallnum = ((tempint % 100000000) / 10000).ToString();
                _monHpLabel.text = (tempint % 100000000 == 0) ? "체력 : " + bignum + "억" : "체력 : " + bignum + "억 " + smallnum + "만";
            }
            else if(_selectItem.MonHp < 100000000) {
                // Below 10^8: 5,000,000 gives "체력 : 500만 " with an empty remainder, and 9,999
                // gives "체력 : 9999".
                bignum = (tempint / 10000).ToString();
                smallnum = (tempint % 10000).ToString();
                smallnum = smallnum == "0" ? string.Empty : smallnum;
                _monHpLabel.text = tempint >= 10000 ? "체력 : " + bignum + "만 " + smallnum : "체력 : " + smallnum;
            }
            _monMoveSpeedLabel.text = "이동 속도 : " + _selectItem.MoveSpd;
            _monAtkLabel.text = "공격력 : " + _selectItem.MonAtk;
            _monNameLabel.text = _selectItem.MonName;
            _monSprite.spriteName = _selectItem.MonSpriteName;
        }
    }

    /// <summary>
    /// Builds ten raid entries from the NormalModeItem prefab. Each gets its own settings through
    /// NormalModeItem.InitItem and two drops, MaterialItem1 and MaterialItem4, whose counts grow
    /// from one raid to the next. Entries are parented under _itemParent and laid out once at the
    /// end. Calling this again would append another ten entries.
    /// </summary>
    public void InitItem() {
        MaterialItem _temp;
        // If a Resources path loads nothing, the as-cast yields null and the GetComponent call
        // throws.
        NormalModeItem tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "스톤 헨지", "Tower_600", "엘리시움", 1, 5000000, 5f, 3, string.Empty, "Raid1", 30, 10);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        // Instantiate returns a separate MaterialItem, so setting ItemCnt here leaves the loaded
        // prefab unchanged.
        _temp.ItemCnt = 30;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 4;
        tempitem.AddItem(_temp);
        // List order, not table layout, decides which entry is index 0.
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "요정의 숲", "Stage18", "세계수", 2, 20000000, 5f, 4, string.Empty, "Raid2", 60, 11);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 60;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 6;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "마계 끝자락1", "Stage20", "괴물", 3, 80000000, 5f, 5, string.Empty, "Raid3", 90, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 90;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 8;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "마계 끝자락2", "Stage12", "사신", 4, 500000000, 5f, 6, string.Empty, "Raid4", 120, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 120;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 10;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "공허한 슬라임 왕국", "Raid5", "썩은 슬라임", 5, 4000000000, 6f, 6, string.Empty, "Raid5", 140, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 140;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 13;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "뱀의 사원", "Raid6", "스테노", 6, 20000000000, 7f, 7, string.Empty, "Raid6", 160, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 160;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 16;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "신의 영역", "Raid7", "그리핀", 7, 50000000000, 7f, 7, string.Empty, "Raid7", 180, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 180;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 20;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "지옥 들판", "Stage19", "지옥맷돼지", 8, 90000000000, 7f, 7, string.Empty, "Raid8", 200, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 200;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 24;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "사령기사의 은신처", "Stage14", "데스칼리버", 9, 140000000000, 7f, 7, string.Empty, "Raid9", 220, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 220;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 28;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        tempitem = (Instantiate(Resources.Load(@"UI/Prefabs/NormalModeItem")) as GameObject).GetComponent<NormalModeItem>();
        tempitem.InitItem("Raid", "얼음 지옥", "Tower_48", "아이스 슬라임킹", 10, 200000000000, 7f, 7, string.Empty, "Raid10", 240, 12);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem1")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 240;
        tempitem.AddItem(_temp);
        _temp = (Instantiate(Resources.Load(@"MaterialItem/MaterialItem4")) as GameObject).GetComponent<MaterialItem>();
        _temp.ItemCnt = 32;
        tempitem.AddItem(_temp);
        _itemList.Add(tempitem.GetComponent<NormalModeItem>());
        tempitem.transform.parent = _itemParent;

        // NGUI's UITable lays out its children only when asked, so Reposition runs after the last
        // entry is parented.
        _itemParent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Unity calls Update only while the object is active, so Escape closes the popup only while it
    /// is open.
    /// </summary>
    private void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Singleton<UIManager>.Instance.DeActivePopUp("RaidModeWindow");
            Singleton<SoundManager>.Instance.PlaySound("ClickSound");
        }
    }

    private void FixedUpdate() {
        // Recomputed every physics step rather than on change, so with 3 raids used it reads "17 /
        // 20".
        _dayEnterCntLabel.text = (20 - Singleton<PlayerData>.Instance.MyDayRaidCnt).ToString() + " / 20";
    }
}
