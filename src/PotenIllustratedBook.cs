/*
 * Builds a grid of potential entries once at wake-up, keeps one entry selected with its
 * explanation text shown, and closes the popup on Escape. Awake finds the child widgets by path,
 * fills and lays out the table, selects the first entry and then hides the object, so the marker
 * and label are ready before UIManager first shows the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PotenIllustratedBook : BaseUI {

    private UILabel _labelExplan;

    private GameObject _selectSquare;

    private Transform _itemTable;

    private PotenIllusratedBookItem _currentItem;

    private List<PotenIllusratedBookItem> _itemList = new List<PotenIllusratedBookItem>();

    protected override void Awake()
    {
        base.Awake();

        _labelExplan = transform.Find("SelectPotenInfo").Find("Top").Find("Label - Explan").GetComponent<UILabel>();
        _selectSquare = transform.Find("ItemSlot").Find("Panel").Find("SelectSquare").gameObject;
        _itemTable = transform.Find("ItemSlot").Find("Panel").Find("ItemTable");

        InitItem();


        // Layout has to run after every item is parented, and selection comes after layout because
        // the marker copies the item's laid-out position.
        _itemTable.GetComponent<UITable>().Reposition();

        SelectPoten(_itemList[0]);

        gameObject.SetActive(false);
    }

    private void InitItem()
    {
        // Creates 52 entries from one prefab, ids 0 to 45 and then 500 to 505, so list order
        // follows this id order and index 0 is id 0.
        for(int i = 0; i < 46; i++)
        {
            PotenIllusratedBookItem item = Instantiate(Resources.Load("UI/Prefabs/PotenItem") as GameObject).GetComponent<PotenIllusratedBookItem>();
            item.InitItem(i);

            _itemList.Add(item);
            item.transform.parent = _itemTable;
        }

        for(int i = 500; i < 506; i++)
        {
            PotenIllusratedBookItem item = Instantiate(Resources.Load("UI/Prefabs/PotenItem") as GameObject).GetComponent<PotenIllusratedBookItem>();
            item.InitItem(i);

            _itemList.Add(item);
            item.transform.parent = _itemTable;
        }
    }

    public void SelectPoten(PotenIllusratedBookItem item)
    {
        _currentItem = item;
        UpdateInfo();

        _selectSquare.SetActive(true);
        // The position is set in world space and the 17-unit downward offset is added in local
        // space afterwards, so the order matters.
        _selectSquare.transform.position = _currentItem.transform.position;
        _selectSquare.transform.localPosition += Vector3.down * 17f;

    }

    public void UpdateInfo()
    {
        if(_currentItem != null)
        {
            _labelExplan.text = _currentItem.Explan;
        }
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while a parent or end popup is open.
            if (!Singleton<UIManager>.Instance.UsingParentPopUp && !Singleton<UIManager>.Instance.UsingEndPopUp)
            {
                Singleton<UIManager>.Instance.DeActivePopUp("PotenIllustratedBook");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            }
        }
    }
}
