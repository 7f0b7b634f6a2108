/*
 * Runs a gem-priced reroll popup for one poten slot of a tower, used either from the tower info
 * panel or from the unit inventory according to the serialized _usetype. Each method first finds
 * the selected slot index by comparing the owner panel's SelectPotenObj with each slot's _obj,
 * then acts on that same index of the selected tower's poten list. UpdateWindow shows the poten in
 * that slot, or hands over to BugPoten when the list size differs from the tower's GetClass value.
 * PotenDice charges gems, calls ChangePoten, refreshes the owner panel and the registered popup,
 * then saves player data.
 */
using UnityEngine;

public class DiceWindow : BaseUI
{
    private UISprite _potenSprite;
    private UILabel _potenNameLabel;
    private UILabel _priceLabel;

    /// <summary>
    /// Set per instance in the inspector; every public method and the Escape handler branch on it
    /// to pick the owner panel (TowerInfo or UnitInventory) and the popup name (InfoDiceWindow or
    /// InvenDiceWindow).
    /// </summary>
    [SerializeField]
    private useType _usetype;
    private enum useType
    {
        TowerInfo,
        Inventory
    }

    /// <summary>
    /// Gem price of one reroll; PotenDice compares it with PlayerData.MyGem and subtracts it, and
    /// other code can change it through Cost.
    /// </summary>
    private int _cost = 150;
    public int Cost{
        set{
            _cost = value;
        }
        get{
            return _cost;
        }
    }

    protected override void Awake ()
    {
        // These child paths must match the prefab hierarchy exactly, because Transform.Find
        // returns null for a missing child and the chained Find or GetComponent call on it then
        // throws.
        _priceLabel = transform.Find("Content").Find("Label - Cost").Find("Detail").Find("Label").GetComponent<UILabel>();
        _potenSprite = transform.Find("Content").Find("Sprite - Poten").GetComponent<UISprite>();
        _potenNameLabel = transform.Find("Content").Find("Sprite - Poten").Find("Label").GetComponent<UILabel>();
        // Hides the popup right after caching its references, so it starts closed.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes the sprite and the text from the poten in the selected slot; every UIManager and
    /// GetComponent chain is evaluated again on each access, so the values come from the live
    /// panels at the moment of the call.
    /// </summary>
    public void UpdateWindow()
    {
        switch(_usetype)
        {
        case useType.TowerInfo:
            // The slot index i is used directly as the index into the tower's poten list, so the
            // panel's slot order must match the GetPotenList order.
            for(int i = 0 ; i< Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot().Length; i++)
            {
                if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectPotenObj ==
                   Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot()[i]._obj)
                {
                    // When the poten count differs from GetClass, for example class 3 with only 2
                    // potens, the window is not filled and BugPoten runs instead, which adds a
                    // poten, refreshes the panel and closes the popup.
                    if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.Ability.GetPotenList().Count!= 
                       Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.GetClass())
                        BugPoten();
                    else
                    {
                        _potenSprite.spriteName = Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.Ability.GetPotenList()[i].SpriteName;
                        // NGUI color tags: the title in green, a blank line, then the explanation
                        // in white.
                        _potenNameLabel.text = "[09FF00]" +Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.Ability.GetPotenList()[i].TitleStr
                            + "\n\n[FFFFFF]" + Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower.Ability.GetPotenList()[i].explanStr;
                    }
                }
            }
            break;
        case useType.Inventory:
            // Same lookup as the TowerInfo branch, but the slots come from
            // UnitInventory.GetPotenList and the tower from SelectTower().
            for(int i = 0 ; i< Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList().Length; i++)
                {
                    if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectPotenObj ==
                       Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList()[i]._obj)
                    {
                        if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.GetPotenList().Count != 
                           Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().GetClass())
                            BugPoten();
                        else
                        {
                            _potenSprite.spriteName = Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.GetPotenList()[i].SpriteName;
                            _potenNameLabel.text = "[09FF00]" +Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.GetPotenList()[i].TitleStr
                                + "\n\n[FFFFFF]" + Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.GetPotenList()[i].explanStr;
                        }
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Plays the upgrade sound, calls CreatePoten(-1, false) on the selected tower once if a slot
    /// is selected, then refreshes the owner panel and closes this popup.
    /// </summary>
    public void BugPoten()
    {
        Singleton<SoundManager>.Instance.PlaySound("UpgradeUnit");
        switch(_usetype)
        {
        case useType.TowerInfo:
            // In this branch the popup closes before the tower is changed; the Inventory branch
            // below closes it only after UpdateInventory.
            Singleton<UIManager>.Instance.DeActivePopUp("InfoDiceWindow");
            for(int i = 0 ; i < Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot().Length ; i++)
            {
                if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectPotenObj ==
                   Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot()[i]._obj)
                {
                    // The break keeps CreatePoten to a single call even if more than one slot
                    // matched; when none matches, nothing is created but the panel is still
                    // refreshed.
                    Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>().Ability.CreatePoten(-1, false);
                    break;
                }
            }
            // This reads TowerManager's SelectedTower, while UpdateWindow read
            // TowerInfo.SelectedTower, so both must refer to the same tower for the refresh to
            // show the new poten.
            Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
            break;
        case useType.Inventory:
            for(int i = 0 ; i < Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList().Length ; i++)
            {
                if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectPotenObj ==
                   Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList()[i]._obj)
                {
                    Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.CreatePoten(-1, false);
                    break;
                }
            }
            Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().UpdateInventory();
            // Closed with the same arguments that the No button and the Escape handler use for
            // this popup.
            Singleton<UIManager>.Instance.DeActiveParentPopUp("InvenDiceWindow", false);
            break;
        }
    }

    /// <summary>
    /// Rerolls the selected slot when the player can pay: with 150 gems and the default cost of 150
    /// the check passes and MyGem drops to 0, while with 149 nothing changes and the error path
    /// runs.
    /// </summary>
    public void PotenDice()
    {
        if(Singleton<PlayerData>.Instance.MyGem >= _cost)
        {
            Singleton<SoundManager>.Instance.PlaySound("UpgradeUnit");
            // Gems are deducted and the gem display refreshed before the reroll itself.
            Singleton<PlayerData>.Instance.MyGem -= _cost;
            Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
            // Stays 0 when no slot matches, and slot 0 is then reselected below.
            int slotIndex=0;
            switch(_usetype)
            {
            case useType.TowerInfo:

                    for(int i = 0 ; i < Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot().Length ; i++)
                    {
                        if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectPotenObj == 
                           Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().GetPotenSlot()[i]._obj)
                        {
                            // ChangePoten receives the slot index, which again relies on slot
                            // order equalling poten list order.
                            Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>().Ability.ChangePoten(i);
                            slotIndex = i;
                            break;
                        }
                    }
                    // The order matters: the panel is rebuilt from the tower first, then the slot
                    // is reselected, and only then does UpdateWindow read the new selection.
                    Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(
                        Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
                    Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectPoten(slotIndex);
                    // Refreshes the instance registered under InfoDiceWindow rather than this
                    // object, so the popup on screen must be that registered one.
                    Singleton<UIManager>.Instance.ExportUI("InfoDiceWindow").GetComponent<DiceWindow>().UpdateWindow(); 
                break;
            case useType.Inventory:
                for(int i = 0 ; i < Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList().Length ; i++)
                {
                    if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectPotenObj == 
                       Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().GetPotenList()[i]._obj)
                    {
                        Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectTower().Ability.ChangePoten(i);
                        slotIndex = i;
                        break;
                    }
                }
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().UpdateInventory();
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().SelectPoten(slotIndex);
                Singleton<UIManager>.Instance.ExportUI("InvenDiceWindow").GetComponent<DiceWindow>().UpdateWindow(); 
                break;
            }
            // Saved once after either branch, and only on the paid path.
            Singleton<PlayerData>.Instance.SavePlayerData();
        }
        else
        {
            // Shows a not-enough-gems message paired with the error sound; no gems or potens
            // change on this path.
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("잼이 부족합니다.");
            Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
        }

    }

    /// <summary>
    /// Escape closes this popup with the same calls as the No button in DiceWindowBtn, but without
    /// a click sound.
    /// </summary>
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch(_usetype)
            {
            case useType.TowerInfo:
                Singleton<UIManager>.Instance.DeActivePopUp("InfoDiceWindow");
                break;
            case useType.Inventory:
                Singleton<UIManager>.Instance.DeActiveParentPopUp("InvenDiceWindow", false);
                break;
            }
        }
    }



}
