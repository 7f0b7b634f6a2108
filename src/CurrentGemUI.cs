/*
 * Registers itself with UIManager as "GemUI" and shows the player's gem count, with group
 * separators and no decimals, on its third child's label.
 */
using UnityEngine;

public class CurrentGemUI : BaseUI {

	private UILabel _uilabel;	
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
		
		_uilabel = transform.GetChild (2).GetComponent<UILabel> ();
		
		Singleton<UIManager>.Instance.AddUI (this.gameObject, "GemUI");

		UpdateGem ();
	}
	
	public void UpdateGem() {
		_uilabel.text = Singleton<PlayerData>.Instance.MyGem.ToString ("N0");
	}
}
