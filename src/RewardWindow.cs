/*
 * Builds the end-of-stage reward popup. Awake caches its parts, including ten ResultDmgItem rows
 * named Item0 to Item9, and hides the window. InitWindow replaces the reward entries with one per
 * entry in DropItemManager's CurrentGetItemDic, sets the ad button's offer, then refreshes the
 * damage rows. SetDamage adds tower damage to the rows between refreshes, UpdateDpsUI binds rows
 * to tower places, and ClearList removes the reward entries and can zero the damage totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardWindow : BaseUI {

	private Transform _itemParent;
	private GameObject _adBtn;
	
	private UILabel _clearDungeon;
	private UILabel _clearMon;
	
	private List<GameObject> _rewardList = new List<GameObject>();
	private List<ResultDmgItem> _uitowerList = new List<ResultDmgItem>();
	
	public void SetInfo(string diffy, int stagecnt, int moncnt)
	{
		// An unlisted difficulty string leaves the dungeon label unchanged; the monster count is
		// set in every case.
		switch(diffy)
		{
		case "Normal Mode":
			_clearDungeon.text = "클리어한 던전 : Normal " + stagecnt.ToString();
			break;
		case "Hard Mode":
			_clearDungeon.text = "클리어한 던전 : Hard " + stagecnt.ToString();
			break;
		case "Raid Mode":
			_clearDungeon.text = "클리어한 던전 : Raid " + stagecnt.ToString();
			break;
		case "Nightmare Mode":
			_clearDungeon.text = "클리어한 던전 : Nightmare " + stagecnt.ToString();
			break;
		case "Special Mode":
			_clearDungeon.text = "클리어한 던전 : Special " + stagecnt.ToString();
			break;
		}
		_clearMon.text = "잡은 몬스터 수 : " + moncnt.ToString();
	}

	protected override void Awake() {
		
		base.Awake();
		
		_itemParent = base.transform.Find("Reward").Find("Panel").Find("ItemTable");
		
		_adBtn = transform.Find("Base").Find("BtnGroup").Find("admultibtn").gameObject;
		
		for(int i = 0 ; i < 10 ; i++)
		{
			_uitowerList.Add(transform.Find("Dps").Find("Panel").Find("ItemTable").Find("Item" + i).GetComponent<ResultDmgItem>());
		}
		
		_clearDungeon = transform.Find("Stage").Find("Label - ClearDungeon").GetComponent<UILabel>();
		_clearMon = transform.Find("Stage").Find("Label - ClearMon").GetComponent<UILabel>();
		
		this.gameObject.SetActive(false);
	}
	
	public void SetDamage(BaseTower tower, double dmg)
	{
		// Only the first row bound to the tower gains the damage. The double is cast to ulong,
		// which drops its fraction, and a tower bound to no row adds nothing.
		for(int i = 0 ; i < _uitowerList.Count ; i++)
		{
			if(_uitowerList[i].SettingTower == tower)
			{
				_uitowerList[i].DmgStack += (ulong)dmg;
				break;
			}
		}
	}
	
	public void UpdateDpsUI(bool updateLabels = true)
	{
		List<TowerPlace> temptplist = Singleton<TowerManager>.Instance.GetTPList();
		
		// Rows take places 4, 9, 3, 8, 2, 7, 1, 6, 0, 5 in that order, so GetTPList must hold at
		// least ten places. Only SettingTower changes here; each row keeps its DmgStack.
		_uitowerList[0].SettingTower = temptplist[4].MyTower != null ? temptplist[4].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[1].SettingTower = temptplist[9].MyTower != null ? temptplist[9].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[2].SettingTower = temptplist[3].MyTower != null ? temptplist[3].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[3].SettingTower = temptplist[8].MyTower != null ? temptplist[8].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[4].SettingTower = temptplist[2].MyTower != null ? temptplist[2].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[5].SettingTower = temptplist[7].MyTower != null ? temptplist[7].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[6].SettingTower = temptplist[1].MyTower != null ? temptplist[1].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[7].SettingTower = temptplist[6].MyTower != null ? temptplist[6].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[8].SettingTower = temptplist[0].MyTower != null ? temptplist[0].MyTower.GetComponent<BaseTower>() : null;
		_uitowerList[9].SettingTower = temptplist[5].MyTower != null ? temptplist[5].MyTower.GetComponent<BaseTower>() : null;

		// With updateLabels false only the tower links change and the shown text is left stale.
		if(updateLabels)
		{
			for(int i = 0 ; i < 10 ; i++)
			{
				_uitowerList[i].UpdateItem();
			}
		}
	}
	
	public void InitWindow()
	{
		// Passing false keeps the damage totals gathered during the stage.
		ClearList(false);
		
		foreach(KeyValuePair<int, int> k in Singleton<DropItemManager>.Instance.CurrentGetItemDic)
		{
			GameObject rewardObj = Instantiate(Resources.Load("UI/Prefabs/Material Inventory Item")) as GameObject;
			
			// The key selects the MaterialItem prefab, and the value is the count shown.
			MaterialItem finalitem = (Instantiate(Resources.Load("MaterialItem/MaterialItem" + k.Key)) as GameObject).GetComponent<MaterialItem>();
			
			finalitem.ItemCnt = Singleton<DropItemManager>.Instance.CurrentGetItemDic[k.Key];
			
			rewardObj.GetComponent<MaterialInventoryItem>().Item = finalitem;
			rewardObj.transform.parent = _itemParent;
			rewardObj.transform.localScale = new Vector3(1,1,1);
			rewardObj.GetComponent<MaterialInventoryItem>().ToolTip = true;
			
			_rewardList.Add(rewardObj);
			
			// Keys above 1 show the item's own text. Key 0 shows the total from GetGold with
			// thousands separators, and key 1 shows its count.
			if(k.Key > 1)
			{
				rewardObj.GetComponent<MaterialInventoryItem>().SetToolTipText(finalitem.ItemExplan);
			}
			else
			{
				switch(k.Key)
				{
				case 0:
					rewardObj.GetComponent<MaterialInventoryItem>().SetToolTipText("획득한 골드 : " + Singleton<DropItemManager>.Instance.GetGold().ToString("N0") + " 골드");
					break;
				case 1:
					rewardObj.GetComponent<MaterialInventoryItem>().SetToolTipText("획득한 잼 : " + k.Value.ToString() + " 잼");
				break;
				}
				
			}
		}
		
		_itemParent.GetComponent<UITable>().Reposition();
		
		// The button offers four times the gold or three times the gems; for example, 1,500 gold
		// shows +6,000. If both keys exist, the later one in enumeration order sets the label, and
		// with neither the label stays as before.
		foreach(KeyValuePair<int, int> k in Singleton<DropItemManager>.Instance.CurrentGetItemDic)
		{
			switch(k.Key)
			{
			case 0:
				_adBtn.GetComponent<RewardWindowBtn>().UpdateLabel("[00D5FF]동영상 광고 시청\n[FFCE00]<추가 골드 + " + (Singleton<DropItemManager>.Instance.GetGold() * 4).ToString("N0") + ">", "Gold");
				break;
			case 1:
				_adBtn.GetComponent<RewardWindowBtn>().UpdateLabel("[00D5FF]동영상 광고 시청\n[FF00AE]<추가 잼 + " + (k.Value * 3).ToString() + ">" , "Gem");
				break;
			}
		}
		
		UpdateDpsUI();
	}
	
	public void ClearList(bool resetDmg = false)
	{
		// The loop walks backward so RemoveAt never shifts an entry not yet visited.
		for(int i = _rewardList.Count - 1 ; i >= 0 ; i--)
		{
			Destroy(_rewardList[i]);
			_rewardList[i] = null;
			_rewardList.RemoveAt(i);
		}
		
		if(resetDmg)
		{
			for(int i = 0 ; i < _uitowerList.Count ; i++)
			{
				_uitowerList[i].DmgStack = 0;
			}
		}
	}
}
