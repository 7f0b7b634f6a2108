/*
 * Clicking runs UpdateUnitCnt, then asks UIManager for the "TowerSettingButton" UI and refreshes
 * it.
 */
using UnityEngine;

public class CurrentUnitCntUI : BaseUI {

	private UILabel _uilabel;
	
	private void OnClick() {
		UpdateUnitCnt ();
		Singleton<UIManager>.Instance.ExportUI ("TowerSettingButton").GetComponent<TowerSettingButton> ().UpdateUI ();
	}
	
	protected override void Awake () {
		base.Awake ();

		// Caches the label on the third child.
		_uilabel = transform.GetChild (2).GetComponent<UILabel> ();
	}
	
	public void UpdateUnitCnt() {
	}
}
