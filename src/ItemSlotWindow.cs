/*
 * Shows the selected tower's six rune slots in a panel that slides in from the left, tracks which
 * slot is selected, and answers whether that slot may be opened, sold or enchanted. Awake finds
 * the six slot cells, starts them all locked and registers the window with UIManager as
 * "ItemSlotWindow", which is how the button scripts reach it. UpdateWindow copies the tower's rune
 * list into the slots, and SelectItem refreshes them and moves the highlight. ActiveInfoWindow and
 * DeActiveInfoWindow drive a TweenPosition whose finish callback FinishTween advances _slideState.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSlotWindow : BaseUI {
	private TweenPosition _twPosition;
	/// <summary>
	/// Slide phase: 0 hidden, 1 sliding in, 3 fully shown, 2 sliding out. FinishTween moves 1 to 3
	/// and 2 to 0.
	/// </summary>
	private int _slideState = 0;
	private GameObject _selectSquare;
	private GameObject _parent;
	private UILabel _explanLabel;
	private GameObject _selectObj;
	/// <summary>
	/// Index into both _itemList and the tower's rune list; Sellable and Enchantable read both at
	/// this index.
	/// </summary>
	private int _selectNumber = 0;
	public int SelectNumber { get { return _selectNumber; } }
	private List <ItemSlot> _itemList = new List<ItemSlot>();

	protected override void Awake() {
		base.Awake();
		_twPosition = GetComponent <TweenPosition>();
		_twPosition.eventReceiver = this.gameObject;
		// Starts off screen, at the same point the slide-in tween starts from.
		this.transform.position = new Vector3(-900, -60, 0);

		// Builds exactly six cells, Slot0 to Slot5; UpdateWindow and the checks below index into
		// this fixed count.
		for(int i = 0; i < 6; i++) {
			ItemSlot slot = new ItemSlot();
			slot._obj = this.transform.Find("ItemSlot").Find("Parent").Find("Slot" + i).gameObject;
			slot._slotSprite = this.transform.Find("ItemSlot").Find("Parent").Find("Slot" + i).Find("Sprite - Item").GetComponent <UISprite>();
			slot._enchantCntLabel = this.transform.Find("ItemSlot").Find("Parent").Find("Slot" + i).Find("Label - EnchantCnt").GetComponent <UILabel>();
			slot._slotSprite.spriteName = "icon_lock";
			slot._slotNumber = i;
			slot._state = ItemSlot.SlotState.Lock;
			_itemList.Add(slot);
		}

		_selectSquare = this.transform.Find("ItemSlot").Find("SelectItem").gameObject;
		// Starts the highlight on slot 0; SelectItem later recomputes it from local offsets.
		_selectSquare.transform.localPosition = _itemList[0]._obj.transform.position;
		_parent = this.transform.Find("ItemSlot").Find("Parent").gameObject;
		_explanLabel = this.transform.Find("Explan").Find("Label - Explan").GetComponent <UILabel>();

		Singleton <UIManager>.Instance.AddUI(this.gameObject, "ItemSlotWindow");
	}

	/// <summary>
	/// True while the selected tower has fewer than six opened slots: a count of 5 gives true, 6
	/// gives false.
	/// </summary>
	public bool CompareOpenSlot() {
		if(Singleton <TowerManager>.Instance.SelectedTower.GetComponent <BaseTower>().Ability.ItemSlotCnt >= 6) {
			return false;
		}
		return true;
	}

	public bool Sellable() {
		// The null test comes first, so the later terms that reach into the tower run only when a
		// tower is selected. A locked slot, or an open slot whose rune has RuneClass -1, cannot be
		// sold.
		if(Singleton <TowerManager>.Instance.SelectedTower == null || _itemList[_selectNumber].GetState() == ItemSlot.SlotState.Lock.ToString() || Singleton <TowerManager>.Instance.SelectedTower.GetComponent <BaseTower>().Ability.ItemList[_selectNumber].RuneClass == -1) {
			return false;
		}
		return true;
	}

	public bool Enchantable() {
		// Same refusals as Sellable, plus an enchant cap: a rune at EnchantCnt 20 or more cannot
		// be enchanted further.
		if(Singleton <TowerManager>.Instance.SelectedTower == null || _itemList[_selectNumber].GetState() == ItemSlot.SlotState.Lock.ToString() || Singleton <TowerManager>.Instance.SelectedTower.GetComponent <BaseTower>().Ability.ItemList[_selectNumber].RuneClass == -1 || 
			Singleton <TowerManager>.Instance.SelectedTower.GetComponent <BaseTower>().Ability.ItemList[_selectNumber].EnchantCnt >= 20) {
			return false;
		}
		return true;
	}

	public void UpdateWindow() {

		if(Singleton <TowerManager>.Instance.SelectedTower == null) {
			return;
		}

		// The rune list's Count is the number of opened slots; this loop fills those slots and the
		// next one locks the rest.
		List <RuneItem> runeList = Singleton <TowerManager>.Instance.SelectedTower.GetComponent <AbilityStat>().ItemList;

		for(int i = 0; i < runeList.Count; i++) {
			_itemList[i].State("Open");
			_itemList[i]._label = runeList[i].Explan;
			_itemList[i]._slotSprite.spriteName = runeList[i].SpriteName;
			// Filled slots draw the icon at 60x60 and locked slots at 30x30.
			_itemList[i]._slotSprite.width = 60;
			_itemList[i]._slotSprite.height = 60;
			// An enchant count of 3 shows as "+3"; a count of 0 shows nothing.
			_itemList[i]._enchantCntLabel.text = (runeList[i].EnchantCnt == 0 ? string.Empty : "+" + runeList[i].EnchantCnt);
		}

		for(int i = runeList.Count; i < 6; i++) {
			_itemList[i].State("Lock");
			_itemList[i]._label = "잠  김";
			_itemList[i]._slotSprite.spriteName = "icon_lock";
			_itemList[i]._slotSprite.width = 30;
			_itemList[i]._slotSprite.height = 30;
			_itemList[i]._enchantCntLabel.text = string.Empty;
		}
	}

	public void SelectItem(int slotNumber) {
		_selectObj = _itemList[slotNumber]._obj;
		_selectNumber = slotNumber;
		// Refreshes the slots first, so the chosen slot's _label is current before it is copied
		// into the explanation label.
		UpdateWindow();
		_explanLabel.text = _itemList[slotNumber]._label;
		// The cells are children of _parent, so the highlight goes at the parent's offset plus the
		// cell's offset.
		_selectSquare.transform.localPosition = _parent.transform.localPosition + _itemList[slotNumber]._obj.transform.localPosition;
	}

	/// <summary>
	/// Named in callWhenFinished, so the tween calls it by name at the end of each slide.
	/// </summary>
	public void FinishTween() {
		switch(_slideState) {
			case 1: _slideState = 3; break;
			// The window is deactivated only after the slide-out finishes, so the motion stays
			// visible.
			case 2: _slideState = 0; this.gameObject.SetActive(false); break;
		}
	}

	public void ActiveInfoWindow() {

		// Ignores a repeat open while a tower is selected and the panel is fully shown. In any
		// other state it restarts the slide-in, even in the middle of a tween.
		if(Singleton <TowerManager>.Instance.SelectedTower != null && _slideState == 3) {
			return;
		}

		this.gameObject.SetActive(true);
		_twPosition.enabled = true;
		_twPosition.ResetToBeginning();
		_twPosition.PlayForward();
		_twPosition.from = new Vector3(-900, -60, 0);
		_twPosition.to = new Vector3(-510, -60, 0);
		_slideState = 1;
		_twPosition.callWhenFinished = "FinishTween";
		// Every open starts with slot 0 selected.
		SelectItem(0);
		Singleton <SoundManager>.Instance.PlaySound("OpenWindow");
	}

	public void DeActiveInfoWindow() {

		// Closes only from the fully shown state; a close request during a slide is dropped.
		if(_slideState != 3) {
			return;
		}

		_twPosition.enabled = true;
		_twPosition.ResetToBeginning();
		_twPosition.PlayForward();
		_twPosition.from = new Vector3(-510, -60, 0);
		_twPosition.to = new Vector3(-900, -60, 0);
		_slideState = 2;
		_twPosition.callWhenFinished = "FinishTween";
		Singleton <SoundManager>.Instance.PlaySound("OpenWindow");
	}
}
