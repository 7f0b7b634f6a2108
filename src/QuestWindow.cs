/*
 * Builds and runs a quest popup with two tabs: a fixed list of twenty stage-clear quests and a
 * rebuildable list of four daily quests. Each quest is a QuestItem instantiated from a prefab,
 * parented under its tab's UITable and given one MaterialItem reward. Awake creates everything,
 * stores the lists in _questDic under "Main" and "DayDay", selects the first main quest and then
 * hides the window. SelectQuestType switches panels and SelectQuestItem moves the highlight, and
 * both end in UpdateWindow, which rechecks every quest and refills the reward slots and reward
 * button from _currentItem. Some DeleteItem overloads start SortInven, which waits until Unity has
 * destroyed the removed object before reselecting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class QuestWindow : BaseUI {



	//currentType Enum
	private enum currentType
	{
		/// <summary>
		/// Index 0 in _btnList, _panelList and _tableList, and dictionary key "Main".
		/// </summary>
		Main,
		/// <summary>
		/// Index 1 in the three lists, paired with the dictionary key "DayDay" rather than "Day".
		/// </summary>
		Day
	}

	/// <summary>
	/// Set at the end of Awake; InitWindow switches to the Main tab only once this is true.
	/// </summary>
	public bool  _init = false;
	/// <summary>
	/// The quest whose rewards the side panel shows; UpdateWindow reads it and the parameterless
	/// DeleteItem removes it.
	/// </summary>
	private QuestItem _currentItem = null;


	//구조가 중첩되는경향이 있으니 dictionary로 분류하자

	private List<QuestBtn> _btnList = new List<QuestBtn>();
	/// <summary>
	/// _btnList, _panelList and _tableList are index-aligned, and SelectQuestType and
	/// SelectQuestItem index them by tab, so the add order in Awake matters.
	/// </summary>
	private List<GameObject> _panelList = new List<GameObject>();
	/// <summary>
	/// The keys "Main" and "DayDay" are repeated as literals in InitWindow, SortInven and
	/// SelectQuestType, so a renamed key makes those lookups throw KeyNotFoundException.
	/// </summary>
	private Dictionary<string, List<QuestItem>> _questDic = new Dictionary<string, List<QuestItem>>();
	/// <summary>
	/// Highlight frame, reparented under the active panel and moved onto the selected quest.
	/// </summary>
	private GameObject _selectSquare = null;
	private UILabel _emptyQuest;

	/// <summary>
	/// Starts as Main, the first enum value, until SelectQuestType changes it.
	/// </summary>
	private currentType _type;
	private List<UITable> _tableList = new List<UITable>();
	
	private GameObject _GetRewardBtn;
	/// <summary>
	/// Last quest GameObject passed to Destroy; SortInven polls it to know when destruction has
	/// finished.
	/// </summary>
	private GameObject _deleteItem;
	private List<GameObject> _rewardSlot = new List<GameObject> ();


	/// <summary>
	/// Returns the live dictionary, so callers that change its lists change what the window holds.
	/// </summary>
	public Dictionary<string, List<QuestItem>> QuestDic
	{
		get{return _questDic;}
	}

	public QuestItem CurrentItem
	{
		get{return _currentItem;}
	}


	protected override void Awake ()
	{	
		base.Awake ();

		//타입별로 버튼, 패널 채워주기

		_emptyQuest = transform.Find("Side").Find("Reward").Find("Btn").Find("Label - Empty").GetComponent<UILabel>();
		_emptyQuest.enabled = false;

		// Button order must match the panel order below: main first, daily second.
		_btnList.Add (transform.Find ("TopSlot").Find ("MainQuestBtn").GetComponent<QuestBtn> ());
		_btnList.Add (transform.Find ("TopSlot").Find ("DayQuestBtn").GetComponent<QuestBtn> ());


		_panelList.Add (transform.Find ("1. Panel - Main").gameObject);
		_panelList.Add (transform.Find ("2. Panel - DayDay").gameObject);


		// Each panel's "ItemTable" child becomes _tableList[i], keeping the table aligned with its
		// panel.
		for (int i = 0; i < _panelList.Count; i++)
		{
			_tableList.Add (_panelList[i].transform.Find ("ItemTable").GetComponent<UITable> ());
		}

		//reward Slot!
		for (int i = 0; i < 2; i++)
		{
			// Finds "Slot1" and "Slot2" from i+1; these two slots limit how many rewards
			// UpdateWindow can show.
			_rewardSlot.Add(transform.Find("Side").Find("Reward").Find("ItemSlot").Find("Slot" + (i+1).ToString()).gameObject);
			transform.Find("Side").Find("Reward").Find("ItemSlot").Find("Slot" + (i+1).ToString()).gameObject.SetActive(false);
		}
		_selectSquare = transform.Find("SelectSquare").gameObject;

		// Each of the twenty blocks below repeats one pattern: instantiate the quest prefab, set
		// its text, required count, key and stage level, parent it under the main table, then
		// attach one reward with a count. For example, item4 needs 5 clears, is keyed "M_4Stage"
		// and rewards 50 of MaterialItem1.
		List<QuestItem> mainQuest = new List<QuestItem>();
			
		QuestItem item1 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item1.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n1스테이지 1회 클리어", 1, "M_1Stage", (int)BaseStage.LevelEnum.Simple_Stage1);
		// Parenting under the table's transform lets UITable.Reposition lay the item out.
		item1.transform.parent = _tableList[0].transform;
		
		// The reward is its own instantiated object handed to the quest through AddItem; its
		// ItemCnt is the number UpdateWindow prints in the slot's count label.
		MaterialItem materialItem1 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem1.ItemCnt = 1;
		item1.AddItem(materialItem1);
		
		
		mainQuest.Add(item1);
		
		QuestItem item2 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item2.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n2스테이지 3회 클리어", 3, "M_2Stage", (int)BaseStage.LevelEnum.Simple_Stage2);
		item2.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem2 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem2.ItemCnt = 1;
		item2.AddItem(materialItem2);
		
		
		mainQuest.Add(item2);
		
		QuestItem item3 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item3.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n3스테이지 5회 클리어", 5, "M_3Stage", (int)BaseStage.LevelEnum.Simple_Stage3);
		item3.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem3 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem3.ItemCnt = 1;
		item3.AddItem(materialItem3);
		

		mainQuest.Add(item3);
		
		QuestItem item4 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item4.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n4스테이지 5회 클리어", 5, "M_4Stage", (int)BaseStage.LevelEnum.Simple_Stage4);
		item4.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem4 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem4.ItemCnt = 50;
		item4.AddItem(materialItem4);

		mainQuest.Add(item4);
		
		QuestItem item5 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item5.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n5스테이지 5회 클리어", 5, "M_5Stage", (int)BaseStage.LevelEnum.Simple_Stage5);
		item5.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem5 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem5.ItemCnt = 1;
		item5.AddItem(materialItem5);
		

		mainQuest.Add(item5);
			
		QuestItem item6 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item6.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n6스테이지 5회 클리어", 5, "M_6Stage", (int)BaseStage.LevelEnum.Simple_Stage6);
		item6.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem6 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem6.ItemCnt = 50;
		item6.AddItem(materialItem6);
		

		mainQuest.Add(item6);
		
		QuestItem item7 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item7.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n7스테이지 5회 클리어", 5, "M_7Stage", (int)BaseStage.LevelEnum.Simple_Stage7);
		item7.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem7 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem7.ItemCnt = 1;
		item7.AddItem(materialItem7);
		

		mainQuest.Add(item7);
		
		QuestItem item8 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item8.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n8스테이지 5회 클리어", 5, "M_8Stage", (int)BaseStage.LevelEnum.Simple_Stage8);
		item8.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem8 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem8.ItemCnt = 50;
		item8.AddItem(materialItem8);
		

		mainQuest.Add(item8);
		
		QuestItem item9 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item9.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n9스테이지 5회 클리어", 5, "M_9Stage", (int)BaseStage.LevelEnum.Simple_Stage9);
		item9.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem9 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem9.ItemCnt = 1;
		item9.AddItem(materialItem9);
		

		mainQuest.Add(item9);
		
		QuestItem item10 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item10.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n10스테이지 5회 클리어", 5, "M_10Stage", (int)BaseStage.LevelEnum.Simple_Stage10);
		item10.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem10 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem10.ItemCnt = 50;
		item10.AddItem(materialItem10);
		

		mainQuest.Add(item10);

		QuestItem item11 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item11.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n11스테이지 5회 클리어", 5, "M_11Stage", (int)BaseStage.LevelEnum.Simple_Stage11);
		item11.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem11 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem11.ItemCnt = 1;
		item11.AddItem(materialItem11);
		
		
		mainQuest.Add(item11);
		
		QuestItem item12 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item12.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n12스테이지 5회 클리어", 5, "M_12Stage", (int)BaseStage.LevelEnum.Simple_Stage12);
		item12.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem12 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem12.ItemCnt = 75;
		item12.AddItem(materialItem12);
		
		
		mainQuest.Add(item12);
		
		QuestItem item13 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item13.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n13스테이지 5회 클리어", 5, "M_13Stage", (int)BaseStage.LevelEnum.Simple_Stage13);
		item13.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem13 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem13.ItemCnt = 1;
		item13.AddItem(materialItem13);
		
		
		mainQuest.Add(item13);
		
		QuestItem item14 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item14.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n14스테이지 5회 클리어", 5, "M_14Stage", (int)BaseStage.LevelEnum.Simple_Stage14);
		item14.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem14 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem14.ItemCnt = 75;
		item14.AddItem(materialItem14);
		
		
		mainQuest.Add(item14);
		
		QuestItem item15 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item15.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n15스테이지 5회 클리어", 5, "M_15Stage", (int)BaseStage.LevelEnum.Simple_Stage15);
		item15.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem15 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem15.ItemCnt = 1;
		item15.AddItem(materialItem15);
		

		mainQuest.Add(item15);
		
		QuestItem item16 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item16.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n16스테이지 5회 클리어", 5, "M_16Stage", (int)BaseStage.LevelEnum.Simple_Stage16);
		item16.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem16 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem16.ItemCnt = 100;
		item16.AddItem(materialItem16);
		

		mainQuest.Add(item16);
		
		QuestItem item17 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item17.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n17스테이지 5회 클리어", 5, "M_17Stage", (int)BaseStage.LevelEnum.Simple_Stage17);
		item17.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem17 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem17.ItemCnt = 1;
		item17.AddItem(materialItem17);
		
		
		mainQuest.Add(item17);
		
		QuestItem item18 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item18.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n18스테이지 5회 클리어", 5, "M_18Stage", (int)BaseStage.LevelEnum.Simple_Stage18);
		item18.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem18 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem18.ItemCnt = 150;
		item18.AddItem(materialItem18);
		

		mainQuest.Add(item18);
		
		QuestItem item19 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item19.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n19스테이지 5회 클리어", 5, "M_19Stage", (int)BaseStage.LevelEnum.Simple_Stage19);
		item19.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem19 = Instantiate(Resources.Load("MaterialItem/MaterialItem3") as GameObject).GetComponent<MaterialItem>();
		materialItem19.ItemCnt = 2;
		item19.AddItem(materialItem19);
		

		mainQuest.Add(item19);
		
		QuestItem item20 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item20.GetComponent<QuestItem>().InitItemStage("<Normal 난이도>\n20스테이지 5회 클리어", 5, "M_20Stage", (int)BaseStage.LevelEnum.Simple_Stage20);
		item20.transform.parent = _tableList[0].transform;
		
		MaterialItem materialItem20 = Instantiate(Resources.Load("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem>();
		materialItem20.ItemCnt = 200;
		item20.AddItem(materialItem20);
		
		mainQuest.Add(item20);

		// Resets scale after reparenting, as InitDayQuest does, so the items keep scale 1 inside the
		// table.
		for (int i = 0; i < mainQuest.Count; i++)
		{
			mainQuest[i].transform.localScale = new Vector3 (1f, 1f, 1f);
		}

		// Lays the table out once all twenty children sit under it.
		_tableList[0].Reposition();


		// Must be added before the SelectQuestItem call below reads _questDic["Main"][0].
		_questDic.Add ("Main", mainQuest);

		// Passing true makes InitDayQuest use Dictionary.Add, which throws on an existing key, so
		// true is valid only on this first call.
		InitDayQuest (true); //먼저 Day Quest 초기화 해줘서 데이터 만들어주고

		// Must be assigned before SelectQuestItem, because its UpdateWindow call shows or hides
		// this button for the selected quest.
		_GetRewardBtn = transform.Find("Side").Find("Reward").Find("Btn").gameObject;
		
		// Sets _currentItem to the first main quest so the reward slots are filled; the highlight
		// is hidden right after, so the window opens with rewards showing but no frame.
		SelectQuestItem (_questDic ["Main"][0]);
		_selectSquare.SetActive (false);


		_init = true;
		// Setup runs while the object is active, then the window is hidden until opened.
		gameObject.SetActive (false);
		
	}

	/// <summary>
	/// Builds four daily quests with InitItem, which takes a counter key ("StageCnt", "KillCnt",
	/// "AdCnt", "RaidCnt") in place of a stage level. With init false, the new list replaces the
	/// "DayDay" entry through the indexer instead of Add.
	/// </summary>
	public void InitDayQuest(bool init = false)
	{	
		
		List<QuestItem> dayQuest = new List<QuestItem>();

		dayQuest = new List<QuestItem>();

		QuestItem item1 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item1.GetComponent<QuestItem>().InitItem("던전 10회 클리어하기", 10, "StageCnt");
		item1.transform.parent = _tableList[1].transform;
		// Scale is reset right after each reparent, where the main list does it in one loop
		// afterwards.
		item1.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		MaterialItem materialItemD1 = Instantiate(Resources.Load("MaterialItem/MaterialItem2") as GameObject).GetComponent<MaterialItem>();
		materialItemD1.ItemCnt = 100;
		item1.AddItem(materialItemD1);
		
		
		dayQuest.Add(item1);

		
		QuestItem item2 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item2.GetComponent<QuestItem>().InitItem("몬스터 200마리 잡기", 200, "KillCnt");
		item2.transform.parent = _tableList[1].transform;
		item2.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		MaterialItem materialItemD2 = Instantiate (Resources.Load ("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem> ();
		materialItemD2.ItemCnt = 50;
		item2.AddItem(materialItemD2);
		
		
	
		dayQuest.Add(item2);
		
		
		QuestItem item3 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item3.GetComponent<QuestItem>().InitItem("광고 5번 보기", 5, "AdCnt");
		item3.transform.parent = _tableList[1].transform;
		item3.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		MaterialItem materialItemD3 = Instantiate (Resources.Load ("MaterialItem/MaterialItem1") as GameObject).GetComponent<MaterialItem> ();
		materialItemD3.ItemCnt = 50;
		item3.AddItem(materialItemD3);
		

		dayQuest.Add(item3);
		
		QuestItem item4 = (Instantiate (Resources.Load ("UI/Prefabs/QuestItem")) as GameObject).GetComponent<QuestItem>() ;
		item4.GetComponent<QuestItem>().InitItem("레이드 5회 클리어", 5, "RaidCnt");
		item4.transform.parent = _tableList[1].transform;
		item4.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		MaterialItem materialItemD4 = Instantiate (Resources.Load ("MaterialItem/MaterialItem4") as GameObject).GetComponent<MaterialItem> ();
		materialItemD4.ItemCnt = 30;
		item4.AddItem(materialItemD4);
		
		
		dayQuest.Add(item4);		

		// Lays out the daily table after its four children are in place.
		_tableList [1].Reposition ();
		
		
		if (init) {
			_questDic.Add ("DayDay", dayQuest);
		} else {
			_questDic ["DayDay"] = dayQuest;
		}


	}
	/// <summary>
	/// Opens the window on the Main tab once Awake has finished and selects the first main quest.
	/// If the main list is empty, only the reward slots are hidden; _currentItem and the reward
	/// button keep their previous state.
	/// </summary>
	public void InitWindow()
	{
		if(_init)
		{
			SelectQuestType("Main");
		}
		
		if (_questDic ["Main"].Count > 0) {
			SelectQuestItem (_questDic ["Main"][0]);
		} else {
			for (int i = 0; i < _rewardSlot.Count; i++) {
				_rewardSlot[i].SetActive (false);
			}
		}
		_tableList[0].Reposition();
	}
	/// <summary>
	/// Repositions both tables every frame so gaps left by removed quests close up; Escape closes
	/// the popup through UIManager under the name "QuestWindow" and plays a click.
	/// </summary>
	void Update()
	{
		_tableList[0].Reposition ();
		_tableList[1].Reposition ();
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Singleton<UIManager>.Instance.DeActivePopUp("QuestWindow");
			Singleton<SoundManager>.Instance.PlaySound("ClickSound");
			

		}


	}
	/// <summary>
	/// Started by name from the DeleteItem overloads after Destroy. Unity's overloaded == reports a
	/// destroyed object as null, so the loop yields one frame at a time until the destruction has
	/// taken effect. Then it relays out the active tab's table and selects its first quest, or
	/// hides the reward button and highlight when that list is empty.
	/// </summary>
	public IEnumerator SortInven()
	{
		while (true) {
			if(_deleteItem == null)
			{
				
				switch(_type)
				{
				case currentType.Main:
					_tableList [0].Reposition ();
					if (_questDic ["Main"].Count > 0) {
						SelectQuestItem (_questDic ["Main"][0]);
					} else {
						_GetRewardBtn.SetActive(false);
						_selectSquare.SetActive(false);
					}
					break;
				case currentType.Day:
					_tableList [1].Reposition ();
					if (_questDic ["DayDay"].Count > 0) {
						SelectQuestItem (_questDic ["DayDay"][0]);
					} else {
						_GetRewardBtn.SetActive(false);
						_selectSquare.SetActive(false);
					}
					break;
					
				}
				// Leaves the while loop, so the coroutine ends after one reselection.
				break;
			}
			
			yield return null;
		}
	}
	/// <summary>
	/// Destroys every quest GameObject in the given list and empties it; the key must exist. It
	/// neither clears _currentItem nor starts SortInven.
	/// </summary>
	public void DeleteItem(string key)
	{
		for (int i = 0; i < _questDic[key].Count; i ++) {
			Destroy (_questDic[key][i].gameObject);
		}
		// Destroy does not remove list entries, so the list is cleared after the loop.
		_questDic[key].Clear ();

		_GetRewardBtn.SetActive (false);
			
	}
	/// <summary>
	/// Removes _currentItem from whichever list holds it. The break right after Remove stops the
	/// inner enumerator from advancing over a modified list, which would throw
	/// InvalidOperationException; the outer loop still visits the remaining lists.
	/// </summary>
	public void DeleteItem()
	{
		foreach(KeyValuePair<string, List<QuestItem>> item in _questDic)
		{
			foreach(QuestItem quest in item.Value)
			{
				if(quest == _currentItem)
				{
					Destroy (quest.gameObject);
					item.Value.Remove(quest);
					// quest.gameObject is read after Destroy, which is still valid since Destroy
					// takes effect at the end of the frame.
					this._deleteItem = quest.gameObject;
					StartCoroutine ("SortInven");
					break;
				}
				
			}
		}
	}
	/// <summary>
	/// Drops entries that compare equal to null, which under Unity's == includes destroyed quests.
	/// Walking backwards keeps RemoveAt from shifting entries not yet visited: for [a, null, null]
	/// it removes index 2, then 1, and keeps a.
	/// </summary>
	public void DeleteNull()
	{
		foreach(KeyValuePair<string, List<QuestItem>> item in _questDic)
		{
			for(int i = item.Value.Count - 1; i >=0; i--)
			{
				if(item.Value[i] == null)
				{
					item.Value.RemoveAt(i);
				}
				
			}
		}

	}
	/// <summary>
	/// Removes the given quest from whichever list holds it, walking backwards so RemoveAt is safe;
	/// the break ends only that list's loop. Unlike the other overloads it does not start
	/// SortInven.
	/// </summary>
	public void DeleteItem(QuestItem item)
	{
		foreach(KeyValuePair<string, List<QuestItem>> entry in _questDic)
		{
			for(int i = entry.Value.Count - 1; i >= 0; i --)
			{
				if(entry.Value[i] == item)
				{
					Destroy (entry.Value[i]);
					entry.Value.RemoveAt(i);
					break;
				}
			
			}
		
		}
	}
	/// <summary>
	/// Removes the first quest in list type whose KeyValue equals key; for example ("Main",
	/// "M_3Stage") removes the third main quest. The break after Remove keeps foreach from
	/// advancing over the changed list.
	/// </summary>
	public void DeleteItem(string type, string key)
	{
		foreach(QuestItem item in _questDic[type])
		{
			
			if(item.KeyValue == key)
			{
				Destroy (item.gameObject);
				_questDic[type].Remove(item);
				this._deleteItem = item.gameObject;

				StartCoroutine ("SortInven");
				break;
			}
			
		}
	}

	/// <summary>
	/// Relays out both tables and calls CheckQuestAchieve on every quest. It then hides both reward
	/// slots and shows one per reward of _currentItem with its sprite, count and tooltip. The
	/// current quest's RewardItemList must have no more entries than _rewardSlot has slots, or the
	/// index throws. With no current quest, the slots stay hidden and the reward button is left
	/// unchanged.
	/// </summary>
	public void UpdateWindow()
	{
		for (int i = 0; i < _tableList.Count; i++) {
			_tableList[i].Reposition();
		}
		foreach (KeyValuePair<string, List<QuestItem>> item in _questDic) {
			foreach(QuestItem quest in item.Value)
			{
				quest.CheckQuestAchieve();
			}


		}
		//모든 버튼 초기화
		for(int i = 0; i < _rewardSlot.Count; i++)
		{
			_rewardSlot[i].SetActive(false);
		}
		//선택된 아이템에 대하여 보상 슬롯 재정리
		if(_currentItem != null)
		{
			for(int i = 0; i < _currentItem.RewardItemList.Count; i++)
			{
				_rewardSlot[i].SetActive(true);
				// Each slot needs children "Sprite - Item" and "Label - Cnt" and a ToolTipObject
				// component.
				_rewardSlot[i].transform.Find("Sprite - Item").GetComponent<UISprite>().spriteName = _currentItem.RewardItemList[i].SpriteName;
				_rewardSlot[i].transform.Find("Label - Cnt").GetComponent<UILabel>().text = _currentItem.RewardItemList[i].ItemCnt.ToString();
				_rewardSlot[i].GetComponent<ToolTipObject>().Text = _currentItem.RewardItemList[i].ItemExplan;
			}
			// The reward button appears only for a quest whose Clear flag is set.
			if(_currentItem.Clear)
			{
				_GetRewardBtn.SetActive(true);
			}
			else
			{
				_GetRewardBtn.SetActive(false);
			}
		}
		
	}
	/// <summary>
	/// Stores the quest and shows the highlight under the panel of the current _type, not the
	/// quest's own panel, so selecting a daily quest assumes SelectQuestType("DayDay") ran first.
	/// </summary>
	public void SelectQuestItem(QuestItem item)
	{
		_currentItem = item;
		_selectSquare.SetActive(true);
		switch(_type)
		{
		case currentType.Main:
			_selectSquare.transform.parent = _panelList[0].transform;
			break;
		case currentType.Day:
			_selectSquare.transform.parent = _panelList[1].transform;
			break;
		}
		// Copies the world position, so the new parent's offset and scale do not shift the frame.
		_selectSquare.transform.position = item.transform.position;

		

		UpdateWindow ();
	}

	/// <summary>
	/// Accepts "Main" or "DayDay": it activates the matching panel, marks its button, and
	/// deactivates the others. Any other string changes neither type nor panels but still
	/// refreshes. The current selection is kept, so the reward slots can still show a quest from
	/// the other tab.
	/// </summary>
	public void SelectQuestType(string type)
	{
		switch(type)
		{
		case "Main":
			_type = currentType.Main;
			for(int i = 0; i < _panelList.Count; i ++)
			{
				if(i == 0)
				{
					_panelList[i].SetActive(true);
					_btnList[i].UpdateLabel(true);
				}
				else
				{
					_panelList[i].SetActive(false);
					_btnList[i].UpdateLabel(false);
				}
			}
			break;
		case "DayDay":
			_type = currentType.Day;
			for(int i = 0; i < _panelList.Count; i++)
			{
				if(i == 1)
				{
					_panelList[i].SetActive(true);
					_btnList[i].UpdateLabel(true);
				}
				else
				{
					_panelList[i].SetActive(false);
					_btnList[i].UpdateLabel(false);
				}
			}
			break;
		}
		
		UpdateWindow();
	}
}
