/*
 * Buttons of the material inventory, with _type choosing the action. Open closes the tower info
 * and rune slot panels, shows the inventory popup and refreshes it; Exit closes the popup. UseItem
 * and SellItem act on the window's current selection. Serial 3 is used only while the unit
 * inventory has room, and serials 100 to 189 close the window and hand off to
 * TowerManager.SetItem. For selling, serials 172 to 189 go through the rune sell popup and others
 * sell directly. The Open button also owns the NewCnt marker and registers itself so the window
 * can toggle it.
 */
using UnityEngine;

public class MaterialInventoryWindowBtn : BaseUI {
	private enum BtnType {
		Open,
		Exit,
		UseItem,
		SellItem,
	}
	[SerializeField] private BtnType _type;
	/// <summary>
	/// Found only on the Open button; on other button types it stays null.
	/// </summary>
	private GameObject _newCnt;
	public GameObject NewCnt { get { return _newCnt; } }
	
	private void OnClick() {
		switch (_type) {
			case BtnType.Open: 
				Singleton <UIManager>.Instance.ExportUI("TowerInfo").GetComponent <TowerInfo>().DeActiveInfoWindow();
				// ItemSlotWindow's close returns at once unless its panel is fully shown.
				Singleton <UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent <ItemSlotWindow>().DeActiveInfoWindow();
				Singleton <UIManager>.Instance.ActivePopUp("MaterialInventoryWindow"); 
				Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().UpdateInventory();
				Singleton <SoundManager>.Instance.PlaySound("OpenWindow");
				break;
			
			case BtnType.Exit: 
				Singleton <UIManager>.Instance.DeActivePopUp("MaterialInventoryWindow"); 
				Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				break;
			
			case BtnType.UseItem:
				
				// With no selection the click does nothing, not even a sound.
				if(Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem == null) {
					break;
				}

				// Serial 3 is tested before the range check. The unit inventory must have room, or
				// an error message plays and nothing is spent.
				if(Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item.SerialNumber == 3) {
					if(!Singleton <UIManager>.Instance.ExportUI("UnitInventory").GetComponent <UnitInventory>().CompareInventoryCnt()) {
						Singleton <UIManager>.Instance.ExportUI("SystemText").GetComponent <SystemText>().CustumText("유닛 인벤토리가 가득 찼습니다.");
						Singleton <SoundManager>.Instance.PlaySound("ErrorSound");
						return;
					}
					
					Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().UseItem();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				} else if(100 <= Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item.SerialNumber && Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item.SerialNumber <= 189) {
					Singleton <UIManager>.Instance.DeActivePopUp("MaterialInventoryWindow");
					Singleton <TowerManager>.Instance.SetItem();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				}
				break;
			
			case BtnType.SellItem:
				
				if(Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem == null) {
					break;
				}

				// Serials 172 to 189 open the rune sell popup with the selected MaterialItem.
				// Every other serial goes to the window's SellItem, which refuses serials below
				// 100.
				if(172 <= Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item.SerialNumber && Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item.SerialNumber <= 189) {
					Singleton <UIManager>.Instance.ActiveParentPopUp("RuneSellInvenWindow");
					Singleton <UIManager>.Instance.ExportUI("RuneSellInvenWindow").GetComponent <RuneSellWindow>().UpdateMtWindow(Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SelectedItem.Item);
				} else {
					Singleton <UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent <MaterialInventoryWindow>().SellItem();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				}
				break;
		}
	}

	protected override void Awake() {
		base.Awake();
		
		// Only the Open button registers, so a single NewCnt exists for the window's AddItem and
		// UpdateInventory to toggle.
		if(_type == BtnType.Open) {
			_newCnt = this.transform.Find("NewCnt").gameObject;
			_newCnt.SetActive(false);
			Singleton <UIManager>.Instance.AddUI(this.gameObject, "MaterialInventoryBtn");
		}
	}
}
