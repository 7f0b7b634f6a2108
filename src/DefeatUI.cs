/*
 * Used either as the defeat window, which hides itself on Awake, or as its button. The button
 * stops the wave, ends the defeat, closes the "DefeatUI" pop-up and clears the Defeating flag on
 * MyHP.
 */
using UnityEngine;

public class DefeatUI : BaseUI {
	private enum useType {
		Window = 0,
		Btn = 1,
	}
	[SerializeField]
	private useType _type;
	
	private void OnClick() {
		if (_type == useType.Btn) {
			Singleton<MonsterManager>.Instance.StopWave ();
			Singleton<TowerManager>.Instance.EndDefeat ();

			Singleton<UIManager>.Instance.DeActivePopUp ("DefeatUI");
			Singleton<UIManager>.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().Defeating = false;
		}
	}
	
	protected override void Awake () {
		base.Awake ();

		// 자신이 윈도우 상태면 자신을 Deactive 한다.
		if (_type == useType.Window){
			this.gameObject.SetActive(false);
		}
	}

}
