/*
 * Registers itself with UIManager as "GoldUI" and shows the player's gold along with its gold
 * bonus percentage.
 */
using UnityEngine;

public class CurrentGoldUI : BaseUI {

	private UILabel _uilabel;	
	private UILabel _amountLabel;

	private void OnClick() {

	}
	
	protected override void Awake () {
		base.Awake ();
		
		_uilabel = transform.GetChild (2).GetComponent<UILabel> ();
		_amountLabel = transform.Find ("Label - AmountValue").GetComponent<UILabel> ();
		
		Singleton<UIManager>.Instance.AddUI (this.gameObject, "GoldUI");
		
		UpdateGold ();
	}
	
	public void UpdateGold() {
		_uilabel.text = Singleton<PlayerData>.Instance.MyGold.ToString ("N0");
		// Rounds to a whole percent, so 12.6 becomes "+13%".
		_amountLabel.text = "+" + Singleton<PlayerData>.Instance.FixedGoldAmount.ToString ("F0") + "%";
	}
}
