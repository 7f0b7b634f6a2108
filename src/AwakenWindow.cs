/*
 * Shows and performs one awakening step for the selected tower, paid for with a material item.
 * UpdateWindow must run before AwakenUnit, because it caches the tower and sets the item number
 * and cost that AwakenUnit checks and spends. A successful step raises the awaken count, rebuilds
 * the tower's multiplier, consumes the items and refreshes the tower info panel. The Yes button in
 * AwakenWindowBtn calls AwakenUnit and then closes the popup.
 */
using UnityEngine;

public class AwakenWindow : BaseUI
{
    /// <summary>
    /// Chooses which screen hosts this window; only TowerInfo has behaviour here, and the
    /// UnitInventory branches do nothing.
    /// </summary>
    enum useType
    {
        TowerInfo,
        UnitInventory
    }

    [SerializeField]
    private useType _useType;

    private UILabel _curClassLabel;
    private UILabel _nextClassLabel;
    private UILabel _curAtkLabel;
    private UILabel _nextAtkLabel;
    private UILabel _costLabel;
    private UISprite _costSprite;
    private int _cost;
    private int _itemNumber;

    private BaseTower _baseTower;

    public int Cost
    {
        get {return _cost;}
        set {_cost = value;}
    }

    private float _abilValue;

    protected override void Awake()
    {
        base.Awake();
        // The child paths are fixed by the prefab hierarchy, so renaming any node makes Find
        // return null and the chained call throw. The window then starts hidden until it is opened
        // as a popup.
        _curClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextClassLabel = transform.Find("Content").Find("Label - Class").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _curAtkLabel = transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Current").GetComponent<UILabel>();
        _nextAtkLabel = transform.Find("Content").Find("Label - Atk").Find("Detail").Find("Label - Next").GetComponent<UILabel>();
        _costLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
        _costSprite = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Sprite").GetComponent<UISprite>();
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Escape closes the popup only in TowerInfo mode.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch (_useType)
            {
                case useType.TowerInfo:
                Singleton<UIManager>.Instance.DeActivePopUp("AwakenWindow");
                    break;
                case useType.UnitInventory:

                    break;
            }
        }
    }

    public void AwakenUnit()
    {
        switch (_useType)
        {
            case useType.TowerInfo:
                _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                break;
            case useType.UnitInventory:
                break;
        }    

        // Looks up the material by the item number set in UpdateWindow; a null result means the
        // player holds none of it, and a count below _cost also fails.
        MaterialInventoryItem _item = Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().FindItem(_itemNumber);

        if(_item == null || _item.Item.ItemCnt < _cost)
        {
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
            Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
        }
        else
        {                        
            // Awakening stops at 5 steps. Each step replaces the Awaken multiplier with 0.40 times
            // the new count, so going from 2 to 3 sets 1.2, which matches the 120% shown by
            // UpdateWindow. UpdateFixedStat then recomputes the derived stats.
            if (_baseTower.Ability.AwakenCnt < 5)
            {
                _baseTower.Ability.AwakenCnt++;
                _baseTower.Ability.AddMultiStat("GemStatus", "Awaken", 0.40d * _baseTower.Ability.AwakenCnt);
                _baseTower.Ability.UpdateFixedStat();

                // Items are spent only on a successful step, and the info panel is redrawn with
                // the new count.
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(_itemNumber,_cost);
                Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(_baseTower);
                
                Singleton<SoundManager>.Instance.PlaySound("UpgradeUnit");
            }
            else
            {

                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("각성레벨이 최대치 입니다.");
                Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
            }
        }
    }

    public void UpdateWindow()
    {
        switch (_useType)
        {
            case useType.TowerInfo:
                _baseTower = Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>();
                break;
            case useType.UnitInventory:
                break;
        }    

        _itemNumber = 4;
        // The cost rises by 50 for each existing awakening: count 0 costs 300, and count 2 costs
        // 400.
        _cost = 300 + _baseTower.Ability.AwakenCnt * 50;
        _curClassLabel.text = _baseTower.Ability.AwakenCnt.ToString();
        _nextClassLabel.text = (_baseTower.Ability.AwakenCnt+1).ToString();
        // These labels mirror the 0.40-per-step multiplier, so count 1 shows 40% now and 80% next.
        _curAtkLabel.text =( _baseTower.Ability.AwakenCnt * 40).ToString()+"%";
        _nextAtkLabel.text = ((_baseTower.Ability.AwakenCnt + 1) * 40).ToString() + "%";
        _costLabel.text = _cost.ToString();
        _costSprite.spriteName = "Item_5";
    }
}
