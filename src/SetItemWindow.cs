/*
 * Confirmation popup for attaching a rune item to a tower. SetInfo stores a tower and a material
 * item and fills the unit and rune sprites and labels. SetRune later uses that stored pair to set
 * the item's sprite name as the tower's rune, consume one item from the material inventory and
 * save player data. Awake caches the four widgets under Content and hides the window.
 */
using UnityEngine;

public class SetItemWindow : BaseUI
{
    private UISprite _unitSprite;
    private UILabel _unitLabel;

    private UISprite _runeSprite;
    private UILabel _runeLabel;

    private BaseTower _selectTower;
    private MaterialInventoryItem _selectItem;

    public BaseTower SelectTower
    {
        set
        {
            _selectTower = value;
        }
        get
        {
            return _selectTower;
        }
    }
    public MaterialInventoryItem SelectItem
    {
        set
        {
            _selectItem = value;
        }
        get
        {
            return _selectItem;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        _unitSprite = transform.Find("Content").Find("Unit").Find("Sprite - Unit").GetComponent<UISprite>();
        _unitLabel = transform.Find("Content").Find("Unit").Find("Label").GetComponent<UILabel>();

        _runeSprite = transform.Find("Content").Find("Rune").Find("Sprite - Rune").GetComponent<UISprite>();
        _runeLabel = transform.Find("Content").Find("Rune").Find("Label").GetComponent<UILabel>();

        gameObject.SetActive(false);
    }

    public void SetInfo(BaseTower unit, MaterialInventoryItem item)
    {
        _selectTower = unit;
        _selectItem = item;

        // Either argument may be null; a null half is skipped and keeps whatever sprite and label
        // it showed before.
        if (_selectTower != null)
        {
            // The sprite name is built from the tower number, e.g. tower 3 uses "Tower_3".
            _unitSprite.spriteName = "Tower_" + _selectTower.TowerNumber;
            _unitLabel.text = _selectTower.TowerName;
        }
        if(_selectItem != null)
        {
            _runeSprite.spriteName = _selectItem.Item.SpriteName;
            _runeLabel.text = _selectItem.Item.ItemName;
        }


    }

    public void SetRune()
    {
        // Both selections are required, so after SetInfo(null, null) this method does nothing.
        if(_selectTower != null && _selectItem != null)
        {
            // The rune is set and the item consumed only when CheckItem returns true.
            if(_selectTower.Ability.CheckItem() == true)
            {
                _selectTower.Ability.SetRune(_selectItem.Item.SpriteName, false);
                
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(_selectItem.Item.SerialNumber, 1);
                // Saving comes after UseItem so the reduced item count is the one persisted.
                Singleton<PlayerData>.Instance.SavePlayerData();
            }
        }
    }
}
