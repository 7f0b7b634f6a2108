/*
 * One cell of the material inventory. It shows a MaterialItem's sprite and count, reports clicks
 * to MaterialInventoryWindow, and carries out the side effect of selling or using its item.
 * Setting Item refreshes the sprite, the count label and the item's explanation, and switches to
 * the rune atlas for rune items. SellItem pays out material serial 6 by serial range, and UseItem
 * hands serial 3 to the unit inventory.
 */
using UnityEngine;

public class MaterialInventoryItem : BaseUI {
	private enum ItemType {
		Inven,
		Normal
	}
	[SerializeField] private ItemType _type;
	[SerializeField] private bool _toolTip;

	
	private UISprite _itemSprite;
	private UILabel _itemCntLabel;
	[SerializeField] private MaterialItem _item;
	/// <summary>
	/// Toggling the tooltip also toggles the ToolTipObject component, so that component must be on
	/// this object.
	/// </summary>
	public bool ToolTip { 
		get { return _toolTip; }
		set {
			if(value) {
				GetComponent <ToolTipObject>().enabled = true;
			} else {
				GetComponent <ToolTipObject>().enabled = false;
			}
			
			_toolTip = value;
		}
	}

	private void OnClick() {

		switch (_type) {
			case ItemType.Inven: 
				Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				// Only Inven cells respond to clicks; they become the window's selection.
				Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().PickItem(this.GetComponent <MaterialInventoryItem>()); 
				break;
		}
		
	}

	public void DeleteItem() {
		if(Item != null) {
			Destroy(Item.gameObject);
		}
	}

	public void UpdateLabel(string str) {
		_itemCntLabel.text = str;
	}

	public MaterialItem Item {
		get { return _item; }
		set { 
			_item = value;
			// The setter uses the sprite and label found in Awake, so Item can be set only after
			// Awake has run.
			_itemSprite.spriteName = _item.SpriteName;
			// Serial 0 hides the count label; every other serial shows it.
			_itemCntLabel.enabled = (_item.SerialNumber == 0 ? false : true);
			_itemCntLabel.text = _item.ItemCnt.ToString();
			_item.UpdateExplan();
			
			if(value.RuneItem) {
				// Rune items swap the sprite's atlas, which is loaded from Resources on each
				// assignment.
				_itemSprite.atlas = ((GameObject)Resources.Load("Rune Atlas")).GetComponent <UIAtlas>();
			}
		}
	}

	public void SetToolTipText(string str) {
		if(this.ToolTip) {
			GetComponent <ToolTipObject>().Text = str;
		}
	}
	
	protected override void Awake() {
		base.Awake();
		_itemSprite = this.transform.Find("Sprite - Item").GetComponent<UISprite> ();
		_itemCntLabel = this.transform.Find("Label - Cnt").GetComponent<UILabel> ();
	}

	public void SellItem() {
		// Each block of 18 serials pays more of material 6. For example, serial 120 falls in 118
		// to 135 and yields 4. Serials outside 100 to 189 yield nothing.
		if(100 <= _item.SerialNumber && _item.SerialNumber <= 117) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().AddItem(6, 2, true);
		} else if(118 <= _item.SerialNumber && _item.SerialNumber <= 135) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().AddItem(6, 4, true);
		} else if(136 <= _item.SerialNumber && _item.SerialNumber <= 153) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().AddItem(6, 6, true);
		} else if(154 <= _item.SerialNumber && _item.SerialNumber <= 171) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().AddItem(6, 8, true);
		} else if(172 <= _item.SerialNumber && _item.SerialNumber <= 189) {
			Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().AddItem(6, 10, true);
		}
	}
	
	public void UseItem() {
		// Only items flagged UseItem act; serial 3 calls UnitInventory.AddItem, and other serials
		// do nothing here.
		if(_item.UseItem) {
			switch(_item.SerialNumber) {
				case 3:
					Singleton <UIManager>.Instance.ExportUI("UnitInventory").GetComponent <UnitInventory>().AddItem(); 
					break;
			}
		}
		
	}
}
