/*
 * Handles clicks on the rune slot window's buttons, with _type, set in the inspector, choosing the
 * action. Each action button asks ItemSlotWindow, found through UIManager, whether the selected
 * slot allows the action. It then either opens the matching popup and calls its UpdateWindow, or
 * shows a system message and plays an error sound. Slot buttons pass their _slotNumber to
 * ItemSlotWindow.SelectItem.
 */
using UnityEngine;

public class ItemWindowBtn : BaseUI {
	private enum UseType {
		OpenSlot,
		Enchant,
		Reclamation,
		Delete,
		ItemSlot
	}
	[SerializeField] private UseType _type;
	/// <summary>
	/// For ItemSlot buttons, a slot index from 0 to 5 into ItemSlotWindow's six cells.
	/// </summary>
	[SerializeField] public int _slotNumber;
	
	private void OnClick() {
		switch (_type) {
			case UseType.OpenSlot: 
				// Refused once the selected tower already has six opened slots.
				if(Singleton <UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().CompareOpenSlot()) {
					Singleton <UIManager>.Instance.ActivePopUp("RuneSlotOpenWindow"); 
					Singleton <UIManager>.Instance.ExportUI("RuneSlotOpenWindow").GetComponent <RuneSlotOpenWindow>().UpdateWindow();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				} else {
					Singleton <UIManager>.Instance.ExportUI("SystemText").GetComponent <SystemText>().CustumText("슬롯을 더이상 개방 할 수 없습니다.");
					Singleton <SoundManager>.Instance.PlaySound("ErrorSound");
				}
				break;

			case UseType.Enchant: 
				// Refused when no tower is selected, the slot is locked or empty, or the rune is
				// already at 20 enchants.
				if(Singleton <UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().Enchantable()) {
					Singleton <UIManager>.Instance.ActivePopUp("RuneEnchantWindow"); 
					Singleton <UIManager>.Instance.ExportUI("RuneEnchantWindow").GetComponent <RuneEnchantWindow>().UpdateWindow();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				} else {
					Singleton <UIManager>.Instance.ExportUI("SystemText").GetComponent <SystemText>().CustumText("강화 하실수 없습니다.");
					Singleton <SoundManager>.Instance.PlaySound("ErrorSound");
				}
				break;

			case UseType.Reclamation: break;
				
			case UseType.Delete: 
				// Refused when no tower is selected, the slot is locked, or the slot's rune has
				// RuneClass -1.
				if(Singleton <UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().Sellable()) {
					Singleton <UIManager>.Instance.ActivePopUp("RuneSellWindow");  
					Singleton <UIManager>.Instance.ExportUI("RuneSellWindow").GetComponent <RuneSellWindow>().UpdateWindow();
					Singleton <SoundManager>.Instance.PlaySound("ClickSound");
				} else {
					Singleton <UIManager>.Instance.ExportUI("SystemText").GetComponent <SystemText>().CustumText("강화 하실수 없습니다.");
					Singleton <SoundManager>.Instance.PlaySound("ErrorSound");
				}
				break;
			case UseType.ItemSlot: Singleton <UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectItem(_slotNumber); Singleton <SoundManager>.Instance.PlaySound("ClickSound"); break;
		}
	}

	protected override void Awake() {
		base.Awake();
	}
}
