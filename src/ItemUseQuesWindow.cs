/*
 * Button on an item-use question popup, with _type choosing its action; a No button closes the
 * popup through UIManager as "ItemUseQuesWindow". UseItem holds the inventory item the question is
 * about.
 */
using UnityEngine;

public class ItemUseQuesWindow : BaseUI {
	private enum UseType {
		Yes,
		No,
		Main
	}
	[SerializeField] private UseType _type;
	private MaterialInventoryItem _item;
	public MaterialInventoryItem UseItem { get { return _item; } set { _item = value; } }

	private void OnClick() {
		switch (_type) {
			case UseType.Yes: break;
			case UseType.No: Singleton <UIManager>.Instance.DeActiveParentPopUp("ItemUseQuesWindow", false); break;
		}
	}

	protected override void Awake() {
		base.Awake();
	}
}
