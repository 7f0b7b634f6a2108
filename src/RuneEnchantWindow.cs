/*
 * Enchants the rune in the selected slot of the selected tower, the slot being ItemSlotWindow's
 * SelectNumber index into the tower's Ability.ItemList. UpdateWindow shows the current and next
 * enchant level, value and cost. Enchant spends the material, raises the level, refreshes the
 * slot, this window and TowerInfo, and reports the result. Both return early with no selected
 * tower, and both look up the selected slot again on each use.
 */
using UnityEngine;

public class RuneEnchantWindow : BaseUI {

	// 강화 횟수 레이블
	// 능력치 수치 레이블
	// 필요 비용 레이블
	private UILabel _curEnchantCntLabel;
	private UILabel _nextEnchantCntLabel;
	private UILabel _curValueLabel;
	private UILabel _nextValueLabel;
	private UILabel _costLabel;
	private UISprite _costSprite;
	
	private UISprite _runeSprite;
	private UILabel _runeName;
	
	protected override void Awake()
	{
		base.Awake();
		
		_curEnchantCntLabel = transform.Find("Content").Find("Label - EnchantCnt").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
		_nextEnchantCntLabel = transform.Find("Content").Find("Label - EnchantCnt").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
		_curValueLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
		_nextValueLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
		_costLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
		_costSprite = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Sprite").GetComponent<UISprite>();
		
		_runeSprite = transform.Find("Content").Find("Sprite - Rune").GetComponent<UISprite>();
		_runeName = transform.Find("Content").Find("Sprite - Rune").Find("Label").GetComponent<UILabel>();
		
		// The window is hidden once its labels are cached.
		gameObject.SetActive(false);
	}
	
	public void UpdateWindow()
	{
		// This returns with the previous labels still shown.
		if(Singleton<TowerManager>.Instance.SelectedTower == null)
			return;
		
		BaseTower temptower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
		// The index comes from the ItemSlotWindow registered with the UI manager and must fall
		// within the tower's ItemList.
		RuneItem temprune = temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber];
		
		// Shows the cost Enchant charges, 200 + 50 per level. Example: at level 2 it shows and
		// takes 300.
		int tempcost = 200 + temprune.EnchantCnt * 50;
		
		_curEnchantCntLabel.text = temprune.EnchantCnt.ToString();
		_nextEnchantCntLabel.text = (temprune.EnchantCnt + 1).ToString();
		// The value grows by 5% of RuneValue per level: RuneValue 10 at level 2 shows 11 now and
		// 11.5 next.
		_curValueLabel.text = (temprune.RuneValue * (1 + temprune.EnchantCnt * 0.05)).ToString();
		_nextValueLabel.text = (temprune.RuneValue * (1 + (temprune.EnchantCnt + 1) * 0.05)).ToString();
		_costLabel.text = tempcost.ToString();
		
		_costSprite.spriteName = "Item_4";
		
		_runeSprite.spriteName = temprune.SpriteName;
		_runeName.text = temprune.TitleStr;
	}
	
	public void Enchant()
	{
		if(Singleton<TowerManager>.Instance.SelectedTower == null)
			return;
		
		BaseTower temptower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
		RuneItem temprune = temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber];

		// The cost is taken from the level before this enchant, matching what UpdateWindow showed.
		int tempcost =  200 + temprune.EnchantCnt * 50;
		
		// Material 6 is checked first and is spent only if UseableItem allows the full cost.
		if(Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(6, tempcost))
		{
			Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(6, tempcost);
			
			// The level rises before UpdateWindow runs, so the refreshed window shows the new
			// level and the next cost.
			temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber].EnchantCnt++;
			temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber].ReSettingRune();
			
			Singleton<SoundManager>.Instance.PlaySound("EnchantSuc");
			// The slot window selects the same index again after the level change.
			Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectItem(Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber);
			UpdateWindow();
			Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
			
			Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[00FF00]+" + temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber].EnchantCnt + " 룬 강화 성공!!");
			
			// Example: enchanting from 19 to 20 closes the popup.
			if(temptower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber].EnchantCnt >= 20)
			{
				Singleton<UIManager>.Instance.DeActivePopUp("RuneEnchantWindow");
			}
		}
		else
		{
			// Nothing is spent or changed when the material is short.
			Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("룬 강화에 필요한 재료가 부족합니다.");
			Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
		}		
	}
}
