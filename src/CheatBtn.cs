/*
 * Clicking calls TowerManager's Cheat; Awake only runs the base setup.
 */
using UnityEngine;

public class CheatBtn : BaseUI {

	private void OnClick() {
		Singleton<TowerManager>.Instance.Cheat ();
	}
	
	protected override void Awake () {
		base.Awake ();
	}
}
