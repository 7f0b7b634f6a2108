/*
 * Popup for buying an extra rune slot for the selected tower with a material item. UpdateWindow
 * must run first: it sets the material id and the cost and shows the current and next slot counts.
 * OpenSlot then checks the stock and the six-slot limit, creates the slot, refreshes
 * ItemSlotWindow and consumes the material. Escape closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuneSlotOpenWindow : BaseUI {

    private UILabel _curClassLabel;
    private UILabel _nextClassLabel;
    private UILabel _costLabel;
    private UISprite _costSprite;
    public int Cost
    {
        get { return _cost; }
        set { _cost = value; }
    }


    private int _cost;
    private int _itemNumber;

    private BaseTower _baseTower;
    private float _abilValue;

    protected override void Awake()
    {
        base.Awake();
        _curClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _costLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
        _costSprite = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Sprite").GetComponent<UISprite>();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity calls Update only while the object is active, so Escape is handled only while the
    /// popup is shown.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<UIManager>.Instance.DeActivePopUp("RuneSlotOpenWindow");
        }
    }
    public void OpenSlot()
    {
        _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();

		MaterialInventoryItem item = Singleton<UIManager>.Instance.ExportUI ("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().FindItem(_itemNumber);
		// Checked before the slot limit, so with too little material the shortage message appears
		// even at six slots.
		if (item == null || item.Item.ItemCnt < _cost) 
		{
			Singleton<UIManager>.Instance.ExportUI ("SystemText").GetComponent<SystemText> ().CustumText ("재료가 부족합니다.");
			Singleton<SoundManager>.Instance.PlaySound ("ErrorSound");
			return;
		}

        // Caps towers at six slots; material is consumed only when a slot is actually created.
        if (_baseTower.Ability.ItemSlotCnt < 6)
        {
            Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>().Ability.CreateRune();
            Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().UpdateWindow();
            Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem (_itemNumber, _cost);
		Singleton<SoundManager>.Instance.PlaySound ("UpgradeUnit");
        }
	else
	{
		Singleton<UIManager>.Instance.ExportUI ("SystemText").GetComponent<SystemText>().CustumText ("룬 슬롯이 최대 입니다.");
		Singleton<SoundManager>.Instance.PlaySound ("ErrorSound");
	}
    }

    public void UpdateWindow()
    {
        _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();

        _itemNumber = 4;
        // Cost grows by 50 per owned slot, e.g. 3 slots cost 250 + 150 = 400.
        _cost = 250 + (_baseTower.Ability.ItemSlotCnt*50);
        _curClassLabel.text = (_baseTower.Ability.ItemSlotCnt).ToString();
        _nextClassLabel.text = (_baseTower.Ability.ItemSlotCnt+1).ToString();
        _costLabel.text = _cost.ToString();
        _costSprite.spriteName = "Item_5";
    }
    
}
