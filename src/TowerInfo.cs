/*
 * Drives the slide-in panel that shows the selected tower's portrait, grade, element, race,
 * enchant and awaken state, stats, damage tooltip and four potential slots. Awake caches every
 * widget by hierarchy path and registers the panel with UIManager as "TowerInfo". ActiveInfoWindow
 * plays the open tween and calls UpdateInfo, which fills the main, stat and side sections in that
 * order. The slide state shared by the two window methods and FinishTween decides which calls take
 * effect. Slot selection funnels through the SelectPotenObj setter into UpdateSelectPoten.
 */
using UnityEngine;

public class TowerInfo : BaseUI {

	// Position
	private GameObject 		_upgradeBtn;
	private GameObject 		_itemSlotBtn;

	public int				_selectPotenNumber;
	private TweenPosition	_twPosition; 
	/// <summary>
	/// Slide states as the code uses them: 0 closed, 1 opening, 2 closing, 3 fully open (set by
	/// FinishTween once the open tween ends).
	/// </summary>
	private int				_slideState; // 1 : Open, 2 : Close
	private bool			_activeInfo;

	public bool ActiveInfo {
		get { return _activeInfo; }
		set { _activeInfo = value; }
	}

	// Main UI
	private UISprite		_towerSprite;
	private UILabel			_towerName;
	private UILabel			_towerClass;

	private BaseTower		_selectedTower;

	// StatInfo
	private UILabel			_atkLabel;
	private UILabel			_atkSpdLabel;
	private UILabel			_atkRangeLabel;
	private UILabel			_criPerLabel;
	private UILabel			_criDamageLabel;

	private ToolTipObject	_dmgToolTip;
	private ToolTipObject	_spdToolTip;
	private ToolTipObject	_rangeToolTip;
	private ToolTipObject	_criperToolTip;
	private ToolTipObject	_cridmgToolTip;

	private UISprite		_elementsSprite;
	private UILabel			_elementsLabel;
	private UILabel			_raceLabel;
	private UILabel			_awakenLabel;
	private UISprite		_maxEncSprite;
	private UILabel			_enchantCntLabel;

	// SideInfo
	private UnitInventory.PotenSlot[]		_potenSlot			= new UnitInventory.PotenSlot[4];

	public BaseTower SelectedTower {
		get { return _selectedTower; }
	}
	
	private UISprite		_potenSelectSprite; // 선택된 포텐 표시 Sprite
	private UILabel			_explanLabel;		// 타워 설명
	private UILabel			_potenExplanLabel;	// 포텐 설명
	private GameObject		_selectPotenObj;	// 선택포텐의 Object (상태 : 현재 누르고 있는 포텐 버튼, Not Null)

	/// <summary>
	/// Assigning a slot object immediately refreshes the highlight and description, so callers
	/// never need to call UpdateSelectPoten themselves.
	/// </summary>
	public GameObject SelectPotenObj {
		get { return _selectPotenObj; }
		set { 
			_selectPotenObj = value;
			UpdateSelectPoten();
		}
	} // struct PotenSlot 의 _obj (대입)

	/// <summary>
	/// Returns the array reference itself, not a copy, so writes through it change this panel's
	/// slots.
	/// </summary>
	public UnitInventory.PotenSlot[] GetPotenSlot () {
		return _potenSlot;
	}


	public void OnPress(bool isPressed) {
	}

	protected override void Awake() {
		base.Awake();

		// Starts at x 1050, the same point the open tween starts from and the close tween ends at.
		this.transform.localPosition = new Vector3(1050, 40, 0);
		this._twPosition = this.transform.GetComponent<TweenPosition>();
		// The tween reports completion to this object, which is how FinishTween gets invoked by
		// name.
		this._twPosition.eventReceiver = this.gameObject;

		this._towerSprite = this.transform.Find("MainInfo/Top/Sprite - Tower")
			.GetComponent<UISprite>();
		this._elementsSprite = this.transform.Find("MainInfo/Top/Elements Icon/Sprite - Elements")
			.GetComponent<UISprite>();
		this._elementsLabel = this.transform.Find("MainInfo/Top/Elements Icon/Label - Elements")
			.GetComponent<UILabel>();
		this._raceLabel = this.transform.Find("MainInfo/Top/Elements Icon/Label - Race")
			.GetComponent<UILabel>();
		this._awakenLabel = this.transform.Find("MainInfo/Top/Elements Icon/Label - Awaken")
			.GetComponent<UILabel>();

		this._towerName = this.transform.Find("MainInfo/Bottom/Label - TowerName")
			.GetComponent<UILabel>();
		this._towerClass = this.transform.Find("MainInfo/Bottom/Label - TowerClass")
			.GetComponent<UILabel>();

		this._enchantCntLabel = this.transform.Find("MainInfo/Bottom/Enchant/Label - EnchantCnt")
			.GetComponent<UILabel>();
		this._maxEncSprite = this.transform.Find("MainInfo/Bottom/Enchant/Sprite - MaxEnc")
			.GetComponent<UISprite>();

		// -----------------------------------
		this._atkLabel = this.transform.Find("StatInfo/Stat/ATK/Label - Value")
			.GetComponent<UILabel>();
		this._atkSpdLabel = this.transform.Find("StatInfo/Stat/ATK Speed/Label - Value")
			.GetComponent<UILabel>();
		this._atkRangeLabel = this.transform.Find("StatInfo/Stat/Range/Label - Value")
			.GetComponent<UILabel>();
		this._criPerLabel = this.transform.Find("StatInfo/Stat/Critical/Label - Value")
			.GetComponent<UILabel>();
		this._criDamageLabel = this.transform.Find("StatInfo/Stat/Critical Damage/Label - Value")
			.GetComponent<UILabel>();

		this._dmgToolTip  = this.transform.Find("StatInfo/Stat/ATK")
			.GetComponent<ToolTipObject>();
		this._spdToolTip  = this.transform.Find("StatInfo/Stat/ATK Speed")
			.GetComponent<ToolTipObject>();
		this._rangeToolTip  = this.transform.Find("StatInfo/Stat/Range")
			.GetComponent<ToolTipObject>();
		this._criperToolTip  = this.transform.Find("StatInfo/Stat/Critical")
			.GetComponent<ToolTipObject>();
		this._cridmgToolTip  = this.transform.Find("StatInfo/Stat/Critical Damage")
			.GetComponent<ToolTipObject>();
		// -------------------------------
		this._potenSelectSprite = this.transform.Find("SideInfoBtm/SpePoten/Sprite - PotenSelect")
			.GetComponent<UISprite>();
		this._potenSelectSprite.enabled = false;
		this._explanLabel = this.transform.Find("SideInfoTop/BaseAttackInfo/Label - Explan")
			.GetComponent<UILabel>();
		this._potenExplanLabel = this.transform.Find("SideInfoBtm/SpePoten/Label - Explan")
			.GetComponent<UILabel>();

		// Slot objects are named Slot_1 to Slot_4 while indices run 0 to 3, hence i+1 in the path.
		for (int i=0; i<_potenSlot.Length; i++) {
			_potenSlot[i]._slotSprite = this.transform.Find("SideInfoBtm/SpePoten/Slot_" + (i+1) + "/Sprite - Icon")
				.GetComponent<UISprite>();
			_potenSlot[i]._obj = this.transform.Find("SideInfoBtm/SpePoten/Slot_" + (i+1)).gameObject;
			_potenSlot[i]._slotNumber = i;
			_potenSlot[i]._slotSprite.spriteName = "icon_lock";
			_potenSlot[i]._slotSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			// 자물쇠 아이콘 초기화
		}
		// Registration under this key is what lets TowerInfoBtn and other code reach this panel
		// through ExportUI.
		Singleton<UIManager>.Instance.AddUI(this.gameObject, "TowerInfo");

		// -------------------------------
		this._upgradeBtn = this.transform.Find("BottomBtn/UpgradeBtn").gameObject;
		this._itemSlotBtn = this.transform.Find("BottomBtn/ItemSlotBtn").gameObject;
		// Hidden until UpdateInfo shows a class 4 tower, which swaps it in for the upgrade button.
		this._itemSlotBtn.SetActive(false);

		ActiveInfo = false;
	}

	/// <summary>
	/// Finds the slot whose object equals the current selection and moves the highlight onto it; if
	/// no slot matches, nothing changes. _selectedTower must already be set, since a match reads
	/// its potential list. Example: with two unlocked potentials, selecting slot 1 shows that
	/// potential's title and text, while slot 2 falls into the locked branch.
	/// </summary>
	public void UpdateSelectPoten() {
		for(int i=0; i<_potenSlot.Length; i++){
			// 타워에 포텐이 해금됐을 경우
			if(_potenSlot[i]._obj == _selectPotenObj && _selectedTower.Ability.GetPotenList().Count >= i+1) {
				_potenSelectSprite.enabled = true;
				_potenSelectSprite.transform.position = _potenSlot[i]._obj.transform.position;
				_potenExplanLabel.text = "[09FF00]" + _selectedTower.Ability.GetPotenList()[i].TitleStr 
					+ "\n[FFFFFF]" + _selectedTower.Ability.GetPotenList()[i].explanStr;
				// Recorded only for unlocked slots; selecting a locked slot leaves the previous
				// number in place.
				_selectPotenNumber = i;
			// 해금되지 않았을 경우
			} else if(_potenSlot[i]._obj == _selectPotenObj && _selectedTower.Ability.GetPotenList().Count < i+1) {
				_potenSelectSprite.enabled = true;
				_potenSelectSprite.transform.position = _potenSlot[i]._obj.transform.position;

				// Locked slots show which grade unlocks them, one message per slot index.
				switch(i) {
				case 0:
					_potenExplanLabel.text = "[00D5FF]매직 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
					break;
				case 1:
					_potenExplanLabel.text = "[FBFF00]레어 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
					break;
				case 2:
					_potenExplanLabel.text = "[FF7900]유니크 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
					break;
				case 3:
					_potenExplanLabel.text = "[72FF00]에픽 [FFFFFF]등급으로 업그레이드시 해방됩니다 ";
					break;
				}
			}
		}
	}

	/// <summary>
	/// Completes the state machine: opening becomes fully open, and closing becomes closed and
	/// deactivates the panel.
	/// </summary>
	public void FinishTween() {
		switch(_slideState) {
		case 1:
			_slideState = 3;
			break;

		case 2:
			_slideState = 0;
			this.gameObject.SetActive(false);
			break;
		}
	}

	public void ActiveInfoWindow(BaseTower tower) {
		// 이미 UI가 활성화 상태이고 최근에 클릭한 타워가 같은 타워라면 함수종료.
		if(_selectedTower == tower && _slideState == 3)
			return;

		ActiveInfo = true;
		this.gameObject.SetActive(true);
		this._twPosition.enabled = true;
		this._twPosition.ResetToBeginning();
		this._twPosition.PlayForward();
		this._twPosition.from = new Vector3(1050, 40, 0);
		this._twPosition.to = new Vector3(540, 40, 0);
		this._slideState = 1;
		// FinishTween is named here so it runs when this slide ends and advances _slideState.
		this._twPosition.callWhenFinished = "FinishTween";

		UpdateInfo(tower);

		Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
	}

	public void DeActiveInfoWindow() {
		// Only a fully open panel can close, so close requests during either slide are ignored.
		if(_slideState != 3)
			return;

		ActiveInfo = false;
		this._twPosition.enabled = true;
		this._twPosition.ResetToBeginning();
		this._twPosition.PlayForward();
		this._twPosition.from = new Vector3(540, 40, 0);
		this._twPosition.to = new Vector3(1050, 40, 0);
		this._slideState = 2;
		this._twPosition.callWhenFinished = "FinishTween";

		Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
	}

	/// <summary>
	/// num must be 0 to 3; it goes through the property so the description updates.
	/// </summary>
	public void SelectPoten(int num) {
		this.SelectPotenObj = _potenSlot[num]._obj;
	}


	/// <summary>
	/// Also sets _selectedTower, which later sections and UpdateSelectPoten rely on.
	/// </summary>
	public void UpdateMainInfo(BaseTower tower) {
		this._selectedTower = tower;

		this._towerSprite.spriteName = "Tower_" + _selectedTower.TowerNumber;
		this._towerName.text = this._selectedTower.GetTowerName();
		// Placeholder text that stays only if the class-name switch below matches nothing.
		this._towerClass.text = "등급 ";
		this._elementsSprite.spriteName = "Elements_" + tower.Ability.GetElement();
		
		_enchantCntLabel.text = "+" + _selectedTower.Ability.EnchantCnt;
		int enchantMaxCnt = 0;
		// Enchant caps by class: 0 and 1 give 10, 2 and 3 give 15, 4 gives 20; any other class
		// leaves 0.
		switch(_selectedTower.GetClass()) {
			case 0: enchantMaxCnt = 10; break;
			case 1: enchantMaxCnt = 10; break;
			case 2: enchantMaxCnt = 15; break;
			case 3: enchantMaxCnt = 15; break;
			case 4: enchantMaxCnt = 20; break;
		}

		// Example: a class 2 tower at +15 shows the max marker, at +14 it does not.
		if(enchantMaxCnt == _selectedTower.Ability.EnchantCnt)
			_maxEncSprite.enabled = true;
		else
			_maxEncSprite.enabled = false;

		if(_selectedTower.Ability.AwakenCnt > 0)
			_awakenLabel.enabled = true;
		else 
			_awakenLabel.enabled = false;

		// Only awaken counts 1 to 5 set text; other values keep whatever text the label last had,
		// hidden when the count is 0.
		switch(_selectedTower.Ability.AwakenCnt) {
		case 1:
			_awakenLabel.text = "+1 각성";
			break;
		case 2:
			_awakenLabel.text = "+2 각성";
			break;
		case 3:
			_awakenLabel.text = "+3 각성";
			break;
		case 4:
			_awakenLabel.text = "+4 각성";
			break;
		case 5:
			_awakenLabel.text = "각성 MAX";
			break;
		}


		// A race string outside these cases leaves the previous tower's race text on the label.
		switch(_selectedTower.GetAtkType()) {
			case "Non"		: _raceLabel.text = "종족 : 없음";	break;
			case "Dragon"	: _raceLabel.text = "종족 : 드래곤";	break;
			case "Undead"	: _raceLabel.text = "종족 : 언데드";	break;
			case "Magician"	: _raceLabel.text = "종족 : 마법사";	break;
			case "Angel"	: _raceLabel.text = "종족 : 천사";	break;
			case "Devil"	: _raceLabel.text = "종족 : 악마";	break;
			case "Snake"	: _raceLabel.text = "종족 : 뱀";	break;
			case "Warrior"	: _raceLabel.text = "종족 : 전사";	break;
			case "Animal"	: _raceLabel.text = "종족 : 야수";	break;
			case "Plant"	: _raceLabel.text = "종족 : 식물";	break;
		}

		switch(_selectedTower.Ability.GetElement()) {
			case "Fire":
				_elementsLabel.text = "[FF005A]불속성";
				// Unity Color takes 0 to 1 channels, so each 0 to 255 value is divided by 255.
				_elementsSprite.color = new Color(255.0f/255.0f, 0, 90.0f/255.0f, 1);
				break;
			case "Water":
				_elementsLabel.text = "[3FA5FD]물속성";
				_elementsSprite.color = new Color(63.0f/255.0f, 165.0f/255.0f, 253.0f/255.0f, 1);
				break;
			case "Leaf":
				_elementsLabel.text = "[2BA62F]풀속성";
				_elementsSprite.color = new Color(43.0f/255.0f, 166.0f/255.0f, 47.0f/255.0f, 1);
				break;
			case "Dark":
				_elementsLabel.text = "[A613DB]어둠속성";
				_elementsSprite.color = new Color(166.0f/255.0f, 19.0f/255.0f, 219.0f/255.0f, 1);
				break;
			case "Light":
				_elementsLabel.text = "[FCFF00]빛속성";
				_elementsSprite.color = new Color(252.0f/255.0f, 255.0f/255.0f, 0, 1);
				break;
			case "Non":
				_elementsLabel.text = "[FFFFFF]무속성";
				_elementsSprite.color = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
				break;
		}

		// The grade is shown as a white top to coloured bottom gradient, with a different bottom
		// colour per class name.
		switch(_selectedTower.GetClassName()) {
		case "NormalTower" :
			_towerClass.text = "[ 노말 ]";
			_towerClass.gradientTop = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			_towerClass.gradientBottom = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			break;

		case "MagicTower" :
			_towerClass.text = "[ 매직 ]";
			_towerClass.gradientTop = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			_towerClass.gradientBottom = new Color(38.0f/255.0f, 174.0f/255.0f, 255.0f/255.0f, 1);
			break;
			
		case "RareTower" :
			_towerClass.text = "[ 레어 ]";
			_towerClass.gradientTop = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			_towerClass.gradientBottom = new Color(252.0f/255.0f, 255.0f/255.0f, 000, 1);
			break;
			
		case "UniqueTower" :
			_towerClass.text = "[ 유니크 ]";
			_towerClass.gradientTop = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			_towerClass.gradientBottom = new Color(255.0f/255.0f, 178.0f/255.0f, 000, 1);
			break;
			
		case "EpicTower" :
			_towerClass.text = "[ 에픽 ]";
			_towerClass.gradientTop = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 1);
			_towerClass.gradientBottom = new Color(157.0f/255.0f, 255.0f/255.0f, 000, 1);
			break;
		}
	}

	public void UpdateStatInfo(BaseTower tower) {
		this._selectedTower = tower;

		// Recomputes the Fixed* values first, so every label below reads current figures.
		_selectedTower.Ability.UpdateFixedStat();

		_atkLabel.text = tower.Ability.FixedAtkDmg.ToString("F0");

		// Attack speed at or above 4.5 is shown as a red 4.5; below that, two decimals, e.g. 1.237
		// becomes Round(123.7)=124 times 0.01, giving 1.24.
		if(tower.Ability.FixedAtkSpd >= 4.5)
				_atkSpdLabel.text = "[FF005A]4.5";
		else
			_atkSpdLabel.text = "[FFFFFF]" + (Mathf.Round((float) tower.Ability.FixedAtkSpd * 100)*0.01);

		_atkRangeLabel.text = (Mathf.Round((float)tower.Ability.FixedAtkRange * 10)*0.1).ToString();
			
		// Crit chance is shown the same way, capped at a red 100.
		if(tower.Ability.FixedCriPer >= 100)
			_criPerLabel.text = "[FF005A]100";
		else
			_criPerLabel.text = "[FFFFFF]" + (Mathf.Round((float) tower.Ability.FixedCriPer  * 100 )*0.01);

		_criDamageLabel.text = (Mathf.Round((float)tower.Ability.FixedCriDmg * 100)*0.01).ToString();

		// -------------------------------------툴팁
		string toolTipDamage = string.Empty;
		string baseDps = string.Empty;
		string gemDamage = string.Empty;
		string plusDps = string.Empty;
		string buffDps = string.Empty;
		string etcDps = string.Empty;
		string bonusDps = string.Empty;
		string finalDps = string.Empty;
		
		toolTipDamage = "[FFFFFF]기본 데미지 : "
			+ tower.Ability.PlusAtkDmg.ToString("F0");
		baseDps = "\n증가 데미지 : "
			+ (tower.Ability.GetMultiStat("BaseDamage")*100).ToString("F0") + "%";
		bonusDps = "\n업그레이드 보너스 : "
			+ (tower.Ability.GetMultiStat("Upgrade")*100).ToString("F0") + "%";
		buffDps = "\n버프 증가 데미지 : "
			+ ((tower.Ability.GetMultiStat("AtkBuff") + tower.Ability.GetBuffStat("AtkDmg"))*100).ToString("F0") + "%";
		etcDps = "\n기타 데미지 증가 : "
			+ (tower.Ability.GetMultiStat("GemStatus")*100).ToString("F0") + "%";
		plusDps = "\n추가 데미지 : "
			+ tower.Ability.FixedPlusAtkDmg.ToString("F0") + " + "
			+ (tower.Ability.FixedMultiAtkDmg*100).ToString("F0") + "%";

		// DPS = SkillPer x HitCnt x damage x speed, times (1 + CriPer/100 x CriDmg), times (1 +
		// MultiAtkDmg x HitCnt), plus PlusAtkDmg x speed x HitCnt. Example: 1 x 2 x 100 x 1.5 =
		// 300; crit 50 with 1.5 gives 1.75; multi 0.1 gives 1.2; 300 x 1.75 x 1.2 = 630, plus 10 x
		// 1.5 x 2 = 30, so 660.
		double dps = tower.SkillPer * tower.HitCnt * tower.Ability.FixedAtkDmg * tower.Ability.FixedAtkSpd;
		double critFactor = 1 + (tower.Ability.FixedCriPer * 0.01 * tower.Ability.FixedCriDmg);
		double multiFactor = (1 + (tower.Ability.FixedMultiAtkDmg*tower.HitCnt));
		finalDps = "\n\n[C700FF]▷ DPS : " + ((dps*critFactor*multiFactor) + (tower.Ability.FixedPlusAtkDmg * tower.Ability.FixedAtkSpd * tower.HitCnt)).ToString("F0");
		

		// Picks the elemental damage stat key that matches the tower's element; an unmatched
		// element leaves the line empty.
		switch(tower.Ability.GetElement()) {
			case "Fire" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("FireDamage")*100).ToString("F0") + "%";
				break;
			case "Water" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("WaterDamage")*100).ToString("F0") + "%";
				break;
			case "Leaf" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("LeafDamage")*100).ToString("F0") + "%";
				break;
			case "Light" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("LightDamage")*100).ToString("F0") + "%";
				break;
			case "Dark" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("DarkDamage")*100).ToString("F0") + "%";
				break;
			case "Non" :
				gemDamage = "\n속성 데미지 : "
					+ (tower.Ability.GetMultiStat("NonDamage")*100).ToString("F0") + "%";
				break;
		}
		// The final damage line uses the same factors without speed and crit: 100 x (1 + 0.1 x 2)
		// + 10 x 2 = 140 for the example above.
		this._dmgToolTip.Text = toolTipDamage + baseDps + bonusDps + buffDps + etcDps + gemDamage 
			+ plusDps + "\n최종 데미지 : " + (tower.Ability.FixedAtkDmg * (1+(tower.Ability.FixedMultiAtkDmg*tower.HitCnt)) + tower.Ability.FixedPlusAtkDmg*tower.HitCnt).ToString("F0")
			+ finalDps;
	}

	public void UpdateSideInfo(BaseTower tower) {
		// A caret in the buff description is turned into a line break; a null description
		// concatenates as empty text.
		string buffExplan = tower.BuffExplan;
		if(buffExplan != null)
			if(buffExplan.Contains("^")) {
				buffExplan = buffExplan.Replace("^", "\n");
			}
		_explanLabel.text = tower.TowerExplan + "\n\n" + buffExplan;
		// Every slot is reset to the half-scale lock icon, and slot 0 is selected, which refreshes
		// its description through the property.
		for(int i=0; i<_potenSlot.Length; i++) {
			_potenSlot[i]._slotSprite.spriteName = "icon_lock";
			_potenSlot[i]._slotSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			// 자물쇠 초기화

			if(i == 0) {
				SelectPotenObj = _potenSlot[i]._obj;
			}
		}

		// Unlocked potentials then replace the lock icons in order at full scale.
		for(int i=0; i<tower.Ability.GetPotenList().Count; i++){
			_potenSlot[i]._slotSprite.transform.localScale = new Vector3(1, 1, 1);
			_potenSlot[i]._slotSprite.spriteName = tower.Ability.GetPotenList()[i].SpriteName;
		}

	}
	
	/// <summary>
	/// Returns true while the tower is still below its enchant cap: 10 for classes 0 and 1, 15 for
	/// classes 2 and 3, 100 for class 4; any other class gives 0, so false. Example: class 2 at +14
	/// is true, at +15 false.
	/// </summary>
	public bool CompareEnchant() {
		if(_selectedTower == null)
			return false;

		int enchantMaxCnt = 0;
		switch(_selectedTower.GetClass()) {
		case 0: enchantMaxCnt = 10; break;
		case 1: enchantMaxCnt = 10; break;
		case 2: enchantMaxCnt = 15; break;
		case 3: enchantMaxCnt = 15; break;
		case 4: enchantMaxCnt = 100; break;
		}

		if(enchantMaxCnt > _selectedTower.Ability.EnchantCnt) {
			return true;
		}
		else return false;
	}

	/// <summary>
	/// The order matters: UpdateMainInfo stores the tower before UpdateSideInfo selects slot 0,
	/// which reads that tower's potential list.
	/// </summary>
	public void UpdateInfo(BaseTower tower) {
		if(tower == null) 
			return;
		UpdateMainInfo(tower);
		UpdateStatInfo(tower);
		UpdateSideInfo(tower);
		Singleton<TowerManager>.Instance.UpdateRangeCircle();

		// Class 4 towers show the item slot button in place of the upgrade button.
		if(tower.GetClass() == 4) {
			_upgradeBtn.SetActive(false);
			_itemSlotBtn.SetActive(true);
		} else {
			_upgradeBtn.SetActive(true);
			_itemSlotBtn.SetActive(false);
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape closes the panel and range circle only when no popup is open.
			if (!Singleton<UIManager>.Instance.UsingPopUp && !Singleton<UIManager>.Instance.UsingParentPopUp) {
				DeActiveInfoWindow();
				Singleton<TowerManager>.Instance.DeActiveRangeCircle();
			}
		}
	}
}
