/*
 * Handles clicks on the tower info panel's buttons; each instance's serialized state picks the
 * action. Most actions look up the "TowerInfo" panel through UIManager, check the selected tower's
 * class, enchant or awaken count, then either open the matching popup and refresh it or show a
 * system message. Only the upgrade button registers itself, so its label can be switched between
 * upgrade and reroll text.
 */
using UnityEngine;

public class TowerInfoBtn : BaseUI {

	/// <summary>
	/// Chosen per button in the inspector; OnClick switches on it.
	/// </summary>
	private enum BtnState
	{
		Enchant,
		AddInven,
		Upgrade,
		Exit,
		Poten,
		Dice,
		Awaken,
		ItemSlot
	}

	[SerializeField]
	private BtnState	_state;
	private UILabel		_upgradeLabel;


	private void OnClick() {
		switch(this._state) {	// 해당 UI에서의 버튼들의 상태 >> Click시 activeUI(외부)
		case BtnState.Enchant : 
			// The enchant popup opens only while CompareEnchant reports the tower below its cap;
			// otherwise an error message plays.
			if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().CompareEnchant() == true) {
				Singleton<UIManager>.Instance.ActivePopUp("EnchantWindow");
				Singleton<UIManager>.Instance.ExportUI("EnchantWindow").GetComponent<EnchantWindow>().UpdateEnchantWindow();
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			} else {
				Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("강화가 최대치 입니다.");
				Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
			}
			break;
		case BtnState.AddInven :
			Singleton<TowerManager>.Instance.TransTeamToInven();
			Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			break;
		case BtnState.Upgrade :
			// 업그레이드 가능 여부 파악 (강화도에 따라)
			// 업그레이드 가능시 Upgradewindow 활성화 및 갱신
			if(Singleton<UIManager>.Instance.ExportUI("UpgradeWindow").GetComponent<UpgradeWindow>().CheckUpgradeable()) {
				Singleton<UIManager>.Instance.ActivePopUp("UpgradeWindow");
				Singleton<UIManager>.Instance.ExportUI("UpgradeWindow").GetComponent<UpgradeWindow>().UpdateWindow();
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			} else {
				// Class 4 gets a message that no further upgrade exists.
				switch(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.GetClass()) {
				case 0: 
					Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText
					("[0076FF]매직[FFFFFF]등급으로 업그레이드는 노말등급 [FF8400]10[FFFFFF]강화 달성 시 가능합니다");
					break;
				case 1: 
					Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText
						("[FBFF00]레어[FFFFFF]등급으로 업그레이드는 [0076FF]매직[FFFFFF]등급 [FF8400]10[FFFFFF]강화 달성 시 가능합니다");
					break;
				case 2: 
					Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText
						("[FF8400]유니크[FFFFFF]등급으로 업그레이드는 [FBFF00]레어[FFFFFF]등급 [FF8400]15[FFFFFF]강화 달성 시 가능합니다");
					break;
				case 3: 
					Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText
						("[00FF0C]에픽[FFFFFF]등급으로 업그레이드는 [FF8400]유니크[FFFFFF]등급 [FF8400]15[FFFFFF]강화 달성 시 가능합니다");
					break;
				case 4: 
					Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText
						("[00FF0C]에픽[FFFFFF]등급 업그레이드는 불가능합니다");
					break;
				}
				Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
			}
			break;
		case BtnState.Exit :
			Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().DeActiveInfoWindow();
			Singleton<TowerManager>.Instance.DeActiveRangeCircle();
			break;
		case BtnState.Poten :
			// This button's own object becomes the selection, so it only highlights something when
			// it is one of the panel's four slot objects.
			Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectPotenObj = this.gameObject;
			Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			break;

		case BtnState.Dice :
			int towerClass = Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.GetClass();
			// Class 0 towers are refused the dice window.
			if(towerClass == 0) { // 노말은 사용불가
				Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("매직타워 이상 가능");
				Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
			}
			else {
				Singleton<UIManager>.Instance.ActivePopUp("InfoDiceWindow");
				Singleton<UIManager>.Instance.ExportUI("InfoDiceWindow").GetComponent<DiceWindow>().UpdateWindow();
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			}
			break;
			
		case BtnState.Awaken :
			// Awakening is offered only below count 5, matching the "MAX" label shown at 5.
			if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.Ability.AwakenCnt < 5) {
				Singleton<UIManager>.Instance.ActivePopUp("AwakenWindow");
				Singleton<UIManager>.Instance.ExportUI("AwakenWindow").GetComponent<AwakenWindow>().UpdateWindow();
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			}
			else {
				Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("각성 레벨이 최대치 입니다.");
				Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
			}
			break;
		case BtnState.ItemSlot :
			Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().ActiveInfoWindow();
			break;
		}
	}

	protected override void Awake() {
		base.Awake();
		// Only the upgrade button caches its label and registers as "InfoUpgradeBtn".
		if(this._state == BtnState.Upgrade) {
			this._upgradeLabel = this.transform.Find("Label").GetComponent<UILabel>();
			Singleton<UIManager>.Instance.AddUI(this.gameObject, "InfoUpgradeBtn");
		}
	}

	/// <summary>
	/// Works only on the registered upgrade button, the one instance whose _upgradeLabel is
	/// assigned in Awake; true shows upgrade text, false the reroll text.
	/// </summary>
	public void TransUpgToDice(bool isUpgrade) {
		this._upgradeLabel.text = isUpgrade ? "[FFFFFF]업그레이드" : "[FF00A4]특성 재설정";
	}
}
