/*
 * Confirmation popup for selling either a rune from the selected tower's slot or an item from the
 * material inventory. Awake caches the labels and sprites and hides the window, one of the two
 * Update methods fills them before display, and RuneSell carries out the sale according to the
 * serialized _type. The button script reaches two instances of this component, registered as
 * "RuneSellWindow" and "RuneSellInvenWindow".
 */
using UnityEngine;
using UnityEngine.UI;

public class RuneSellWindow : BaseUI
{

    private UILabel _costLabel;
    private UISprite _costSprite;

    private UISprite _runeSprite;
    private UILabel _runeName;

    /// <summary>
    /// Set per instance in the inspector; decides which branch RuneSell takes.
    /// </summary>
    [SerializeField]
    private useType _type;

    private enum useType
    {
        ItemSlot,
        MaterialInven,
    }

    protected override void Awake()
    {
        base.Awake();
        _costLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
        _costSprite = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Sprite").GetComponent<UISprite>();
        _runeSprite = transform.Find("Content").Find("Sprite - Rune").GetComponent<UISprite>();
        _runeName = transform.Find("Content").Find("Sprite - Rune").Find("Label").GetComponent<UILabel>();

        gameObject.SetActive(false);
    }

    public void UpdateMtWindow(MaterialItem item)
    {
        // Material items always show the same fixed price text and cost icon.
        _costLabel.text = "10";
        _costSprite.spriteName = "Item_4";
        _runeSprite.spriteName = item.SpriteName;
        _runeName.text = item.ItemName;

    }


    /// <summary>
    /// Shows the rune in the slot selected in ItemSlotWindow, priced at (class+1)*2, e.g. 8 for
    /// class 3 and 0 for an empty slot. Does nothing when no tower is selected.
    /// </summary>
    public void UpdateWindow()
    {
        if(Singleton<TowerManager>.Instance.SelectedTower == null)
        {
            return;
        }
        BaseTower tower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
        RuneItem item = tower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber];


        int cost = (item.RuneClass + 1) * 2;

        _costLabel.text = cost.ToString();
        _costSprite.spriteName = "Item_4";
        _runeSprite.spriteName = item.SpriteName;
        _runeName.text = item.TitleStr;
    }

    public void RuneSell()
    {
        switch (_type)
        {
            case useType.ItemSlot:
                // Requires a selected tower.
                BaseTower tower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                RuneItem item = tower.Ability.ItemList[Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectNumber];

                // Pays out the same (class+1)*2 count of MaterialItem6 that the window shows; it
                // is read here because RuneSell later resets the class to -1.
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().AddItem((Resources.Load("MaterialItem/MaterialItem6") as GameObject).GetComponent<MaterialItem>(), (item.RuneClass + 1) * 2, true);

                // DeleteRune needs the stat block and enchant count that RuneSell clears, so the
                // order matters; SlotNumber survives the reset and reselects the emptied slot.
                item.DeleteRune();
                item.RuneSell();
                Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().UpdateWindow();
                Singleton<UIManager>.Instance.ExportUI("ItemSlotWindow").GetComponent<ItemSlotWindow>().SelectItem(item.SlotNumber);
                break;
            case useType.MaterialInven:
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().SellItem();
                break;
        }
	Singleton<SoundManager>.Instance.PlaySound ("ItemPerchase");
    }
}
