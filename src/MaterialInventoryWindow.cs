/*
 * Material inventory popup that keeps one MaterialInventoryItem cell per serial number, laid out
 * by a UITable under ItemParent. Items arrive through the AddItem overloads, which add to an
 * existing cell with the same serial or build a new cell from prefabs. PickItem sets the
 * selection, shown by a highlight square and explanation text. SellItem and UseItem spend the
 * selected item's ItemCost, and UseItem(number, value) spends a given amount. Each removes a cell
 * whose count reaches zero and clears the highlight. UpdateInventory re-lays the table and hides
 * the new-item marker on the open button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialInventoryWindow : BaseUI {

	private Transform _itemParent;
	private UILabel _itemExplan;
	private GameObject _selectSquare;
	private MaterialInventoryItem _selectedItem;
	public MaterialInventoryItem SelectedItem { get { return _selectedItem; } }
	/// <summary>
	/// AddItem keeps at most one cell per serial, so every lookup below stops at the first match.
	/// </summary>
	private List <MaterialInventoryItem> _itemList = new List<MaterialInventoryItem>();
	public List <MaterialInventoryItem> ItemList {
		get {
			return _itemList;
		}
	}

	protected override void Awake() {
		base.Awake();
		_itemParent = base.transform.Find("ItemSlot").Find("Panel").Find("ItemParent");
		_itemExplan = base.transform.Find("ItemExplan").Find("Label - Explan").GetComponent <UILabel>();
		_selectSquare = base.transform.Find("ItemSlot").Find("Panel").Find("ItemSelect").gameObject;
		_selectSquare.SetActive(false);
		_itemExplan.text = string.Empty;
		// Starts hidden until the open button shows it as a popup.
		this.gameObject.SetActive(false);
	}

	private void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Singleton <UIManager>.Instance.DeActivePopUp("MaterialInventoryWindow");
			Singleton <SoundManager>.Instance.PlaySound("ClickSound");
		}
	}
	
	public void ClearItem() {
		// Walks backward so that RemoveAt never shifts entries not yet visited.
		for(int i = _itemList.Count - 1; i >= 0; i--) {
			Destroy(_itemList[i].gameObject);
			_itemList.RemoveAt(i);
		}
		
		_selectSquare.SetActive(false);
		_itemExplan.text = string.Empty;
	}

	public void PickItem(MaterialInventoryItem item) {
		_selectedItem = item;
		_itemExplan.text = _selectedItem.Item.ItemExplan;
		_selectSquare.SetActive(true);
		_selectSquare.transform.position = _selectedItem.transform.position;
	}

	/// <summary>
	/// Returns the first cell whose serial matches, or null when none does.
	/// </summary>
	public MaterialInventoryItem FindItem(int number) {
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == number) {
				return _itemList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// True when a cell with this serial holds at least value: 5 held and 3 asked gives true, 2
	/// held gives false.
	/// </summary>
	public bool UseableItem(int number, int value) {
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == number && _itemList[i].Item.ItemCnt >= value) {
				return true;
			}
		}

		return false;
	}

	public void UseItem(int number, int value) {
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == number) {
				// With too few items nothing is spent; the code only refreshes the label.
				if(_itemList[i].Item.ItemCnt >= value) {
					_itemList[i].Item.ItemCnt -= value;
					_itemList[i].UseItem();

					if(_itemList[i].Item.ItemCnt == 0) {
						// The cell leaves the layout at once, since Destroy takes effect later in the frame.
						_itemList[i].gameObject.SetActive(false);
						UpdateInventory();
						Destroy(_itemList[i].gameObject);
						_itemList.RemoveAt(i);
						
						_itemParent.GetComponent <UITable>().Reposition();
						_selectSquare.SetActive(false);
						_itemExplan.text = string.Empty;
						// Returns right after RemoveAt, so the loop never continues over a shifted
						// index.
						return;
					}
				} 
				
				_itemList[i].UpdateLabel(_itemList[i].Item.ItemCnt.ToString());
				return;
			}
		}
	}

	public void SellItem() {
		if(_selectedItem == null) {
			return;
		}

		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == _selectedItem.Item.SerialNumber) {
				// Sells in lots of ItemCost. With 5 held and a cost of 2, one sale leaves 3; with
				// 1 held, nothing is sold.
				if(_itemList[i].Item.ItemCnt >= _selectedItem.Item.ItemCost) {

					// Serials below 100 are refused with a system message and the count is left
					// unchanged.
					if(_itemList[i].Item.SerialNumber < 100) {
						Singleton <UIManager>.Instance.ExportUI("SystemText").GetComponent <SystemText>().CustumText("판매 할 수 없는 아이템 입니다.");
						return;
					}

					_itemList[i].Item.ItemCnt -= _selectedItem.Item.ItemCost;
					// The cell's SellItem pays out through AddItem on this same window, which
					// switches the new-item marker on.
					_itemList[i].SellItem();
					// Hides the marker that the payout just switched on and re-lays the table.
					UpdateInventory();

					if(_itemList[i].Item.ItemCnt == 0) {
						_itemList[i].gameObject.SetActive(false);
						UpdateInventory();
						Destroy(_itemList[i].gameObject);
						_itemList.RemoveAt(i);
						
						_itemParent.GetComponent <UITable>().Reposition();
						_selectSquare.SetActive(false);
						_itemExplan.text = string.Empty;
						UpdateInventory();
						return;
					}
				} 
				
				_itemList[i].UpdateLabel(_itemList[i].Item.ItemCnt.ToString());
				return;
			}
		}
	}
	
	public void UseItem() {
		if(_selectedItem == null) {
			return;
		}
		
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == _selectedItem.Item.SerialNumber) {
				// Same cost rule as SellItem, but any serial may be used and the cell's UseItem
				// applies the effect.
				if(_itemList[i].Item.ItemCnt >= _selectedItem.Item.ItemCost) {
					_itemList[i].Item.ItemCnt -= _selectedItem.Item.ItemCost;
					_itemList[i].UseItem();
					
					if(_itemList[i].Item.ItemCnt == 0) {
						_itemList[i].gameObject.SetActive(false);
						Destroy(_itemList[i].gameObject);
						_itemList.RemoveAt(i);
						
						_itemParent.GetComponent <UITable>().Reposition();
						_selectSquare.SetActive(false);
						_itemExplan.text = string.Empty;
						UpdateInventory();
						return;
					}
				} 
				
				_itemList[i].UpdateLabel(_itemList[i].Item.ItemCnt.ToString());
				return;
			}
		}
	}
	
	/// <summary>
	/// createItem switches on the new-item marker of the open button. If a cell for sernum exists,
	/// only its count grows; otherwise the cell prefab and MaterialItem&lt;sernum&gt; are loaded
	/// from Resources, e.g. 6 loads MaterialItem/MaterialItem6.
	/// </summary>
	public void AddItem(int sernum, int cnt = 1, bool createItem = true) {
		
		if(createItem) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryBtn").GetComponent <MaterialInventoryWindowBtn>().NewCnt.SetActive(true);
		}
		
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == sernum) {
				_itemList[i].Item.ItemCnt += cnt;
				_itemList[i].UpdateLabel(_itemList[i].Item.ItemCnt.ToString());
				return;
			}
		}
		
		MaterialInventoryItem item = ((GameObject)Instantiate(Resources.Load("UI/Prefabs/Material Inventory Item"))).GetComponent <MaterialInventoryItem>();
		MaterialItem getitem = ((GameObject)Instantiate(Resources.Load("MaterialItem/MaterialItem" + sernum))).GetComponent <MaterialItem>();
		
		// Assigning parent keeps world scale, so localScale is reset to 1 afterward.
		item.transform.parent = _itemParent;
		_itemParent.GetComponent <UITable>().Reposition();
		item.transform.localScale = new Vector3(1, 1, 1);
		item.Item = getitem;
		item.ToolTip = false;
		
		// A serial 0 item keeps the count its prefab had, and its label text is not set here.
		if(item.Item.SerialNumber != 0) {
			item.Item.ItemCnt = cnt;
			item.UpdateLabel(item.Item.ItemCnt.ToString());
		}

		_itemList.Add(item);
	}

	/// <summary>
	/// Same flow as the serial overload, but it takes an existing MaterialItem, which becomes a
	/// cell's item only when no cell holds its serial yet.
	/// </summary>
	public void AddItem(MaterialItem getitem, int cnt = 1, bool createItem = true) {
		
		if(createItem) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryBtn").GetComponent <MaterialInventoryWindowBtn>().NewCnt.SetActive(true);
		}
		
		for(int i = 0; i < _itemList.Count; i++) {
			if(_itemList[i].Item.SerialNumber == getitem.SerialNumber) {
				_itemList[i].Item.ItemCnt += cnt;
				_itemList[i].UpdateLabel(_itemList[i].Item.ItemCnt.ToString());
				return;
			}
		}
		
		MaterialInventoryItem item = ((GameObject)Instantiate(Resources.Load("UI/Prefabs/Material Inventory Item"))).GetComponent <MaterialInventoryItem>();
		
		item.transform.parent = _itemParent;
		_itemParent.GetComponent <UITable>().Reposition();
		item.transform.localScale = new Vector3(1, 1, 1);
		item.Item = getitem;
		item.ToolTip = false;
		
		if(item.Item.SerialNumber != 0) {
			item.Item.ItemCnt = cnt;
			item.UpdateLabel(item.Item.ItemCnt.ToString());
		}

		_itemList.Add(item);
	}

	public void UpdateInventory() {
		_itemParent.GetComponent <UITable>().Reposition();
		// Relies on the open button having registered itself as "MaterialInventoryBtn" in its
		// Awake.
		Singleton <UIManager>.Instance.ExportUI("MaterialInventoryBtn").GetComponent <MaterialInventoryWindowBtn>().NewCnt.SetActive(false);
	}
}
