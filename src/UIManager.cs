/*
 * Builds a string-keyed registry of UI windows and fade overlays, then shows and hides them in
 * three stacked pop-up layers. InitUIManager fills the registry. It looks up a few scene objects,
 * instantiates window prefabs from Resources under named layer panels, and hands instantiated
 * sound prefabs to SoundManager. The show and hide methods fetch a window and its layer's fade
 * through ExportUI (Fade for the main layer, Fade2 for the second, Fade3 for the end layer) and
 * record in three flags which layer is open. Update reads the main-layer flag to decide whether
 * Escape opens the exit window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Window and fade state lives in _uidic and the three flags below, and every show or hide method
/// reads and writes both.
/// </summary>
public class UIManager : Singleton<UIManager> {
	[SerializeField]
	private GameObject[] _uires;
	/// <summary>
	/// Maps case-sensitive keys (default comparer) to objects. A value can be null when a
	/// GameObject.Find in InitUIManager found nothing, because Add stores whatever it is given.
	/// </summary>
	private Dictionary<string, GameObject> _uidic = new Dictionary<string, GameObject>();

	/// <summary>
	/// True while a main-layer pop-up is open. While it is set, ActivePopUp refuses to open another
	/// one and Update ignores Escape. DeActivePopUp and DeActiveTutorialPopUp clear it.
	/// </summary>
	private bool _usingPopUp = false;
	/// <summary>
	/// Set by ActiveParentPopUp and cleared by DeActiveParentPopUp. Unlike the other two flags, no
	/// method in this class checks it before opening.
	/// </summary>
	private bool _usingParentPopUp = false;
	/// <summary>
	/// Guard for the end layer. While it is true, ActiveEndPopUp does nothing, so only one end
	/// window shows until DeActiveEndPopUp clears the flag.
	/// </summary>
	private bool _usingEndPopUp = false;

	/// <summary>
	/// These setters write the flag directly without touching any fade or window. Setting one from
	/// outside changes only what the guards in ActivePopUp, ActiveEndPopUp and Update see.
	/// </summary>
	public bool UsingPopUp{
		set{ _usingPopUp = value; }
		get{ return _usingPopUp; }
	}
	public bool UsingParentPopUp{
		set{ _usingParentPopUp = value; }
		get{ return _usingParentPopUp; }
	}

	public bool UsingEndPopUp{
		set{ 
			_usingEndPopUp = value; 
		}
		get{ 
			return _usingEndPopUp; 
		}
	}

	/// <summary>
	/// Registers uiobj under uiKey only if the key is free. A duplicate key is ignored and the
	/// first object stays registered, unlike the Add calls in InitUIManager, which throw on
	/// duplicates.
	/// </summary>
	public void AddUI(GameObject uiobj, string uiKey){
		GameObject ui;
		if(!_uidic.TryGetValue(uiKey, out ui)){
			_uidic.Add(uiKey, uiobj);
		}
	}

	/// <summary>
	/// Returns the object registered under uiKey, or null when the key is unknown. The show and
	/// hide methods call SetActive on the result directly, so every key they pass must already be
	/// registered, which in practice means InitUIManager has run.
	/// </summary>
	public GameObject ExportUI(string uiKey){
		GameObject ui;
		ui = _uidic.TryGetValue(uiKey, out ui) == true ? ui : null;
		return ui;
	}

	/// <summary>
	/// Must run once before any show or hide call. Dictionary.Add throws on an existing key, so a
	/// second call, or an earlier AddUI with one of these keys, ends the method with an exception
	/// and leaves the remaining objects unregistered.
	/// </summary>
	public void InitUIManager(){
		// GameObject.Find returns only active objects in loaded scenes. If one of these four is
		// absent or inactive, null is stored under its key.
		_uidic.Add ("SystemText", GameObject.Find ("SystemText"));
		_uidic.Add ("MyGold", GameObject.Find ("MyGold"));
		_uidic.Add ("MyHP", GameObject.Find ("MyHP"));
		_uidic.Add ("TowerSettingButton", GameObject.Find ("TowerSettingButton"));

		// Each prefab is instantiated at the root and then reparented. Assigning transform.parent
		// keeps the world transform, so the local scale is reset to 1 afterwards to make the
		// window follow the panel's scale. The local position stays as reparenting left it unless
		// it is set explicitly.
		GameObject FadeEffect = Instantiate (Resources.Load ("UI/Prefabs/Sprite - Fade")) as GameObject;
		// The 2. BG - Panel holds the main-layer dim (Fade) and the raid HP bar, below all pop-up
		// panels.
		FadeEffect.transform.parent = GameObject.Find ("2. BG - Panel").transform;
		FadeEffect.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("Fade", FadeEffect);

		GameObject BossHpBar = Instantiate (Resources.Load ("UI/Prefabs/BossHpBar")) as GameObject;
		BossHpBar.transform.parent = GameObject.Find ("2. BG - Panel").transform;
		BossHpBar.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RaidHpBar", BossHpBar);

		// Fade2 and Fade3 are two separate instances of the same Sprite - Fade2 prefab, one on the
		// second pop-up panel and one on the end panel, so each layer can be dimmed on its own.
		GameObject FadeEffect2 = Instantiate (Resources.Load ("UI/Prefabs/Sprite - Fade2")) as GameObject;
		FadeEffect2.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		FadeEffect2.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("Fade2", FadeEffect2);

		GameObject FadeEffect3 = Instantiate (Resources.Load ("UI/Prefabs/Sprite - Fade2")) as GameObject;
		FadeEffect3.transform.parent = GameObject.Find ("5. EndPanel").transform;
		FadeEffect3.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("Fade3", FadeEffect3);

		// From here through RuneSellWindow, every window goes under 3. PopUp - Panel, the main
		// layer that ActivePopUp pairs with Fade.
		GameObject Option = Instantiate (Resources.Load ("UI/Prefabs/Option Window")) as GameObject;
		Option.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Option.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("Option Window", Option);

		GameObject GameExit = Instantiate (Resources.Load ("UI/Prefabs/GameExitWindow")) as GameObject;
		GameExit.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		GameExit.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("GameExitWindow", GameExit);


		GameObject NormalMode = Instantiate (Resources.Load ("UI/Prefabs/NormalModeWindow")) as GameObject;
		NormalMode.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		NormalMode.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("NormalModeWindow", NormalMode);

		GameObject Quest = Instantiate (Resources.Load ("UI/Prefabs/QuestWindow")) as GameObject;
		Quest.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Quest.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("QuestWindow", Quest);

		GameObject StatusWindow = Instantiate (Resources.Load ("UI/Prefabs/StatusWindow")) as GameObject;
		StatusWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		StatusWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("StatusWindow", StatusWindow);

		GameObject RewardDia = Instantiate (Resources.Load ("UI/Prefabs/RewardWindow")) as GameObject;
		RewardDia.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		RewardDia.transform.localScale = new Vector3 (1f, 1f, 1f);
		// RewardWindow is placed 30 units below the panel's origin. The inventory and both
		// illustrated-book windows below are placed 60 units down.
		RewardDia.transform.localPosition = new Vector3 (0f, -30f, 0f);
		_uidic.Add ("RewardWindow", RewardDia);

		GameObject WaveStop = Instantiate (Resources.Load ("UI/Prefabs/WaveStopWindow")) as GameObject;
		WaveStop.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		WaveStop.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("WaveStopWindow", WaveStop);

		GameObject Upgrade = Instantiate (Resources.Load ("UI/Prefabs/UpgradeWindow")) as GameObject;
		Upgrade.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Upgrade.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("UpgradeWindow", Upgrade);

		GameObject Enchant = Instantiate (Resources.Load ("UI/Prefabs/EnchantWindow")) as GameObject;
		Enchant.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Enchant.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("EnchantWindow", Enchant);

		GameObject Inventory = Instantiate (Resources.Load ("UI/Prefabs/Unit Inventory")) as GameObject;
		Inventory.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Inventory.transform.localScale = new Vector3 (1f, 1f, 1f);
		Inventory.transform.localPosition = new Vector3 (0, -60, 0);
		_uidic.Add ("UnitInventory", Inventory);

		GameObject PotenIllus = Instantiate (Resources.Load ("UI/Prefabs/Poten Illustrated book")) as GameObject;
		PotenIllus.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		PotenIllus.transform.localScale = new Vector3 (1f, 1f, 1f);
		PotenIllus.transform.localPosition = new Vector3 (0, -60, 0);
		_uidic.Add ("PotenIllustratedBook", PotenIllus);

		GameObject InfoDice = Instantiate (Resources.Load ("UI/Prefabs/InfoDiceWindow")) as GameObject;
		InfoDice.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		InfoDice.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("InfoDiceWindow", InfoDice);

		GameObject MaterialInvenWindow = Instantiate (Resources.Load ("UI/Prefabs/Material Inventory Window")) as GameObject;
		MaterialInvenWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		MaterialInvenWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("MaterialInventoryWindow", MaterialInvenWindow);

		GameObject StoreWindow = Instantiate (Resources.Load ("UI/Prefabs/StoreWindow")) as GameObject;
		StoreWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		StoreWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("StoreWindow", StoreWindow);

		GameObject illus = Instantiate (Resources.Load ("UI/Prefabs/Unit illustrated book")) as GameObject;
		illus.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		illus.transform.localScale = new Vector3 (1f, 1f, 1f);
		illus.transform.localPosition = new Vector3 (0, -60, 0);
		_uidic.Add ("UnitIllustratedBook", illus);

		GameObject Defeat = Instantiate (Resources.Load ("UI/Prefabs/Defeat")) as GameObject;
		Defeat.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Defeat.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("DefeatUI", Defeat);

		GameObject Raid = Instantiate (Resources.Load ("UI/Prefabs/RaidModeWindow")) as GameObject;
		Raid.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Raid.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RaidModeWindow", Raid);

		GameObject Awaken = Instantiate (Resources.Load ("UI/Prefabs/AwakenWindow")) as GameObject;
		Awaken.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		Awaken.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("AwakenWindow", Awaken);

		GameObject RuneSlotOpen = Instantiate (Resources.Load ("UI/Prefabs/RuneSlotOpenWindow")) as GameObject;
		RuneSlotOpen.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		RuneSlotOpen.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RuneSlotOpenWindow", RuneSlotOpen);

		GameObject SetItemWindow = Instantiate (Resources.Load ("UI/Prefabs/SetItemWindow")) as GameObject;
		SetItemWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		SetItemWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("SetItemWindow", SetItemWindow);

		GameObject RuneEnchantWindow = Instantiate (Resources.Load ("UI/Prefabs/RuneEnchantWindow")) as GameObject;
		RuneEnchantWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		RuneEnchantWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RuneEnchantWindow", RuneEnchantWindow);

		GameObject RuneSellWindow = Instantiate (Resources.Load ("UI/Prefabs/RuneSellWindow")) as GameObject;
		RuneSellWindow.transform.parent = GameObject.Find ("3. PopUp - Panel").transform;
		RuneSellWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RuneSellWindow", RuneSellWindow);

		///////////////PopUp2

		GameObject RuneSellInvenWindow = Instantiate (Resources.Load ("UI/Prefabs/RuneSellInvenWindow")) as GameObject;
		// Second-layer windows go under 4. PopUp - Panel2, whose dim is Fade2, the fade
		// ActiveParentPopUp switches on.
		RuneSellInvenWindow.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		RuneSellInvenWindow.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("RuneSellInvenWindow", RuneSellInvenWindow);


		GameObject InvenDice = Instantiate (Resources.Load ("UI/Prefabs/InvenDiceWindow")) as GameObject;
		InvenDice.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		InvenDice.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("InvenDiceWindow", InvenDice);

		GameObject InvenEnchant = Instantiate (Resources.Load ("UI/Prefabs/UnitInvenEnchantWindow")) as GameObject;
		InvenEnchant.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		InvenEnchant.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("UnitInvenEnchantWindow", InvenEnchant);

		GameObject InvenUpgrade = Instantiate (Resources.Load ("UI/Prefabs/UnitInvenUpgradeWindow")) as GameObject;
		InvenUpgrade.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		InvenUpgrade.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("UnitInvenUpgradeWindow", InvenUpgrade);

		GameObject Sell = Instantiate (Resources.Load ("UI/Prefabs/SellWindow")) as GameObject;
		Sell.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		Sell.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("SellWindow", Sell);

		GameObject ItemUseQuestion = Instantiate (Resources.Load ("UI/Prefabs/ItemUseQuesWindow")) as GameObject;
		ItemUseQuestion.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		ItemUseQuestion.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("ItemUseQuesWindow", ItemUseQuestion);

		GameObject EnchantSuccess = Instantiate (Resources.Load ("UI/Prefabs/EnchantSuccess")) as GameObject;
		EnchantSuccess.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		EnchantSuccess.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("EnchantSuccess", EnchantSuccess);

		GameObject EnchantFail = Instantiate (Resources.Load ("UI/Prefabs/EnchantFail")) as GameObject;
		EnchantFail.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		EnchantFail.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("EnchantFail", EnchantFail);

		GameObject AdReward = Instantiate (Resources.Load ("UI/Prefabs/AdRewardWindow")) as GameObject;
		AdReward.transform.parent = GameObject.Find ("4. PopUp - Panel2").transform;
		AdReward.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("AdRewardWindow", AdReward);

		////////////////////EndPopup////////////////

		GameObject EnchantSuccess2 = Instantiate (Resources.Load ("UI/Prefabs/InvenEnchantSuccess")) as GameObject;
		// End-layer windows go under 5. EndPanel beside Fade3. They use End-prefixed keys because
		// the plain enchant result keys already belong to the second-layer instances, and Add
		// would throw on a repeat.
		EnchantSuccess2.transform.parent = GameObject.Find ("5. EndPanel").transform;
		EnchantSuccess2.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("EndEnchantSuccess", EnchantSuccess2);

		GameObject EnchantFail2 = Instantiate (Resources.Load ("UI/Prefabs/InvenEnchantFail")) as GameObject;
		EnchantFail2.transform.parent = GameObject.Find ("5. EndPanel").transform;
		EnchantFail2.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("EndEnchantFail", EnchantFail2);

		//////////////////////Dialogue//////////////
		GameObject Dialogue2 = Instantiate (Resources.Load ("UI/Prefabs/Dialogue2")) as GameObject;
		// The dialogue window goes under 7. Panel - Dialogue and has no fade of its own among
		// those managed here.
		Dialogue2.transform.parent = GameObject.Find ("7. Panel - Dialogue").transform;
		Dialogue2.transform.localScale = new Vector3 (1f, 1f, 1f);
		_uidic.Add ("Dialogue2", Dialogue2);

		// Each sound prefab is loaded, cast to GameObject and instantiated without a parent panel.
		// Only its SoundEffect component is handed to SoundManager, under a key equal to the
		// resource name. A prefab without that component passes null.
		SoundEffect ClickSound1 = Instantiate (Resources.Load ("Sound/ClickSound1") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("ClickSound1", ClickSound1);

		SoundEffect WinSound = Instantiate (Resources.Load ("Sound/WinSound") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("WinSound", WinSound);

		SoundEffect DefeatSound = Instantiate (Resources.Load ("Sound/DefeatSound") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("DefeatSound", DefeatSound);

		SoundEffect ItemPerchase = Instantiate (Resources.Load ("Sound/ItemPerchase") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("ItemPerchase", ItemPerchase);

		SoundEffect ErrorSound = Instantiate (Resources.Load ("Sound/ErrorSound") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("ErrorSound", ErrorSound);

		SoundEffect OpenWindow = Instantiate (Resources.Load ("Sound/OpenWindow") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("OpenWindow", OpenWindow);

		SoundEffect CoinSound1 = Instantiate (Resources.Load ("Sound/CoinSound1") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("CoinSound1", CoinSound1);

		SoundEffect AbilityUp = Instantiate (Resources.Load ("Sound/AbilityUp") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("AbilityUp", AbilityUp);

		SoundEffect UpgradeUnit = Instantiate (Resources.Load ("Sound/UpgradeUnit") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("UpgradeUnit", UpgradeUnit);

		SoundEffect EnchantSuc = Instantiate (Resources.Load ("Sound/EnchantSuc") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("EnchantSuc", EnchantSuc);

		SoundEffect QuickTrans = Instantiate (Resources.Load ("Sound/QuickTrans") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("QuickTrans", QuickTrans);

		SoundEffect ClickBack = Instantiate (Resources.Load ("Sound/ClickBack") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("ClickBack", ClickBack);

		SoundEffect ClickSound = Instantiate (Resources.Load ("Sound/ClickSound") as GameObject).GetComponent<SoundEffect>();
		Singleton<SoundManager>.Instance.AddSound ("ClickSound", ClickSound);
	}

	/// <summary>
	/// Closes an end-layer window and restores the dimming of the second layer beneath it, since
	/// end windows are opened over parent pop-ups. With showMainFade true, the main-layer fade is shown
	/// instead, for when the second layer is being closed too.
	/// </summary>
	public void DeActiveEndPopUp(string uikey, bool showMainFade = false){
		// Fade2 is switched on here and switched off again below when showMainFade is true. Both
		// changes happen within the same call.
		ExportUI ("Fade").SetActive (false);
		ExportUI ("Fade2").SetActive (true);
		ExportUI ("Fade3").SetActive (false);
		ExportUI (uikey).SetActive (false);
		// Clearing the flag lets ActiveEndPopUp open again. _usingParentPopUp is left as it is, so
		// the second-layer window still counts as open.
		_usingEndPopUp = false;

		// Final states: with showMainFade false, Fade is off, Fade2 on and Fade3 off. With true,
		// Fade is on, Fade2 off and Fade3 off.
		if (showMainFade) {
			ExportUI ("Fade2").SetActive (false);
			ExportUI ("Fade").SetActive (true);
		}
	}

	/// <summary>
	/// Shows uikey on the end layer with only Fade3 dimming. Fade and Fade2 are hidden so the dims
	/// do not stack, while the windows beneath stay active. While an end window is open, the call
	/// returns unchanged, even for a different key.
	/// </summary>
	public void ActiveEndPopUp(string uikey){
		if (_usingEndPopUp) {
			return;
		}

		ExportUI ("Fade").SetActive (false);
		ExportUI ("Fade2").SetActive (false);
		ExportUI ("Fade3").SetActive (true);
		ExportUI (uikey).SetActive (true);
		_usingEndPopUp = true;
	}

	/// <summary>
	/// Opens uikey on the second layer by swapping the main dim for Fade2. There is no guard, so a
	/// repeat call just reactivates. The main-layer window and _usingPopUp are untouched, so the
	/// main pop-up stays marked open and Update keeps ignoring Escape.
	/// </summary>
	public void ActiveParentPopUp(string uikey){
		ExportUI ("Fade").SetActive (false);
		ExportUI ("Fade2").SetActive (true);
		ExportUI (uikey).SetActive (true);
		_usingParentPopUp = true;
	}
	/// <summary>
	/// Returns dimming to the main layer underneath. With hideMainFade true, the main fade is hidden as
	/// well, for when no main pop-up remains open.
	/// </summary>
	public void DeActiveParentPopUp(string uikey, bool hideMainFade = false){
		ExportUI ("Fade").SetActive (true);
		ExportUI ("Fade2").SetActive (false);
		ExportUI (uikey).SetActive (false);
		_usingParentPopUp = false;

		// Example: DeActiveParentPopUp("SellWindow", true) ends with Fade off, Fade2 off and
		// SellWindow hidden. _usingPopUp is not changed here, so it stays set until DeActivePopUp
		// or DeActiveTutorialPopUp clears it.
		if (hideMainFade) {
			ExportUI ("Fade").SetActive (false);
		}
	}

	/// <summary>
	/// Opens a main-layer window with the Fade dim. While another main pop-up is open, the call
	/// returns without effect, so a second request is dropped rather than queued.
	/// </summary>
	public void ActivePopUp(string uikey){
		if (_usingPopUp) {
			return;
		}

		ExportUI ("Fade").SetActive (true);
		ExportUI (uikey).SetActive (true);
		_usingPopUp = true;
		// Disabling the main camera's MobileTouchCamera keeps touch input from moving the camera
		// while the window is open, and DeActivePopUp enables it again. Camera.main must exist and
		// carry that component.
		Camera.main.GetComponent<BitBenderGames.MobileTouchCamera> ().enabled = false;
	}

	/// <summary>
	/// Does the same as DeActivePopUp, except that the camera component's enabled state is left as
	/// it is.
	/// </summary>
	public void DeActiveTutorialPopUp(string uikey){
		ExportUI ("Fade").SetActive (false);
		ExportUI (uikey).SetActive (false);
		_usingPopUp = false;
	}

	/// <summary>
	/// Closes a main-layer window. Fade is hidden whether or not a second-layer window still shows,
	/// and the flag is cleared even if uikey is not the window ActivePopUp opened.
	/// </summary>
	public void DeActivePopUp(string uikey){
		ExportUI ("Fade").SetActive (false);
		ExportUI (uikey).SetActive (false);
		_usingPopUp = false;
		Camera.main.GetComponent<BitBenderGames.MobileTouchCamera> ().enabled = true;
	}

	/// <summary>
	/// Escape opens the exit window only when no main pop-up is open, the tower info panel is
	/// inactive and no tutorial is running. The checks short-circuit in order, so TowerInfo is
	/// looked up only after Escape is pressed.
	/// </summary>
	void Update(){
		if (_usingPopUp == false) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// InitUIManager does not register TowerInfo, so it must be added through AddUI
				// before Escape is pressed with no pop-up open. Otherwise ExportUI returns null
				// here.
				if (ExportUI ("TowerInfo").GetComponent<TowerInfo> ().ActiveInfo == false) {
					if (Singleton<TutorialManager>.Instance.Tutorialing == false) {
						ActivePopUp ("GameExitWindow");
					}
				}
			}
		}
	}
}
