using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using BitBenderGames;
using UnityEngine;

/// <summary>
/// The main-scene pieces the economy jobs look up: UI Root with its camera, the main camera, the
/// notice text, the gold and gem HUD, the pop-up fade, the reward window, the sounds, the quest
/// counters, and the material inventory with its button; the other windows are built on demand.
/// </summary>
public abstract class EconomyScene : Play
{
    protected UIManager Ui;
    protected PlayerData Data;
    protected MaterialInventoryWindow Materials;

    private static readonly string[] Sounds =
    {
        "SummonUnit", "WindAttack", "DropIce", "Earthquake", "LeafAttack", "ShadowAttack", "DropFire", "DropLightning",
        "ChainLightning", "ShadowLoop", "FireLoop", "WindLoop", "HolyAttack", "HitSound", "ArrowSound", "HeartSound",
        "SuriSound", "BackIdle", "BackWar",
    };

    protected EconomyScene() { Scene(); }

    /// <summary>Builds the scene; called again after a restart of the game.</summary>
    protected void Scene()
    {
        At(Make("UI Root"), "UI Camera", typeof(Camera));
        Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera)).tag = "MainCamera";
        foreach (var s in Sounds) Prefab("Sound/" + s, typeof(AudioSource), typeof(SoundEffect));
        Ui = Singleton<UIManager>.Instance;
        Data = Singleton<PlayerData>.Instance;
        Singleton<QuestManager>.Instance.InitQuestManager();

        var reward = Off("RewardWindow", typeof(RewardWindow));
        foreach (var p in new[] { "Reward/Panel/ItemTable", "Base/BtnGroup/admultibtn" }) At(reward, p);
        foreach (var p in new[] { "Stage/Label - ClearDungeon", "Stage/Label - ClearMon" }) At(reward, p, typeof(UILabel));
        for (int i = 0; i < 10; i++)
        {
            var row = At(reward, "Dps/Panel/ItemTable/Item" + i, typeof(ResultDmgItem));
            At(row, "Char/Sprite - Sprite", typeof(UISprite));
            At(row, "Char/Label", typeof(UILabel));
            At(row, "Label - Dmg", typeof(UILabel));
        }
        reward.SetActive(true);
        Ui.AddUI(reward, "RewardWindow");
        var fade = Make("Fade");
        fade.SetActive(false);
        Ui.AddUI(fade, "Fade");

        var text = Off("SystemText", typeof(SystemText));
        Set(text.GetComponent<SystemText>(), "_textobj", Prefab("SystemTextLabel", typeof(UILabel), typeof(SystemTextLabel)));
        text.SetActive(true);
        Ui.AddUI(text, "SystemText");

        var gold = Make("MyGold");
        foreach (var n in new[] { "Sprite", "Icon", "Label - Value", "Label - AmountValue" }) At(gold, n, typeof(UILabel));
        gold.AddComponent<CurrentGoldUI>();
        Ui.AddUI(gold, "MyGold");
        var gem = Make("MyGem");
        foreach (var n in new[] { "Sprite", "Icon", "Label - Value" }) At(gem, n, typeof(UILabel));
        gem.AddComponent<CurrentGemUI>();

        for (int i = 1; i <= 4; i++) MaterialPrefab(i);
        var matBtn = Make("Material Inventory Button");
        At(matBtn, "NewCnt");
        matBtn.AddComponent<MaterialInventoryWindowBtn>();
        var cell = Off("Material Inventory Item", typeof(ToolTipObject), typeof(MaterialInventoryItem));
        At(cell, "Sprite - Item", typeof(UISprite));
        At(cell, "Label - Cnt", typeof(UILabel));
        Resources.Put("UI/Prefabs/Material Inventory Item", cell);
        var inv = Off("Material Inventory Window", typeof(MaterialInventoryWindow));
        At(inv, "ItemSlot/Panel/ItemParent", typeof(UITable));
        At(inv, "ItemSlot/Panel/ItemSelect");
        At(inv, "ItemExplan/Label - Explan", typeof(UILabel));
        inv.SetActive(true);
        Ui.AddUI(inv, "MaterialInventoryWindow");
        Materials = inv.GetComponent<MaterialInventoryWindow>();
    }

    /// <summary>A scene object built inactive, so its components wake only when it is shown.</summary>
    protected static GameObject Off(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>MaterialItem{n} under Resources, its serial number n as the inspector gives it.</summary>
    protected static GameObject MaterialPrefab(int serial)
    {
        var p = Prefab("MaterialItem/MaterialItem" + serial, typeof(MaterialItem));
        Set(p.GetComponent<MaterialItem>(), "_serialNumber", serial);
        Set(p.GetComponent<MaterialItem>(), "_spriteName", "Item_" + serial);
        return p;
    }

    // StatusItem's element numbers of the six entries on the status window's second tab.
    protected static readonly int[] EtcTypes = { 11, 13, 14, 15, 16, 17 };

    /// <summary>The status window with its two tabs of upgrade entries and stat labels.</summary>
    protected GameObject StatusWindowUi()
    {
        var window = Off("StatusWindow", typeof(StatusWindow));
        for (int i = 0; i < 17; i++)
        {
            var item = At(window, (i < 11 ? "Panel/ItemTable/StatusItem" + i : "Panel2/ItemTable/StatusItem" + (i - 11)), typeof(StatusItem));
            Set(item.GetComponent<StatusItem>(), "_eleType", i < 11 ? i : EtcTypes[i - 11]);
            At(item, "Main/Label - Explan", typeof(UILabel));
            At(item, "Main/Btn/Label - Cost", typeof(UILabel));
        }
        Set(At(window, "BtnGroup/AttackBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<StatusBtn>(), "_state", 2);
        Set(At(window, "BtnGroup/EtcBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<StatusBtn>(), "_state", 3);
        foreach (var s in new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage", "Element/Fire Element", "Element/Water Element",
                     "Element/Leaf Element", "Element/Light Element", "Element/Dark Element", "Element/Non Element" })
            At(window, "Stat/" + s + "/Label - Value", typeof(UILabel));
        foreach (var s in new[] { "PlusGold", "PlusHp", "PlusRepeatCnt", "PlusInventoryCnt", "ATK", "Critical Damage" })
            At(window, "EtcStat/" + s + "/Label - Value", typeof(UILabel));
        window.SetActive(true);
        Ui.AddUI(window, "StatusWindow");
        return window;
    }

    /// <summary>The unit inventory window, its button, the inventory card prefab and unit prefabs of the given numbers.</summary>
    protected UnitInventory Units(params int[] towers)
    {
        foreach (var n in towers)
        {
            var tower = Off("Tower_" + n, typeof(AbilityStat), typeof(BaseTower));
            Set(tower.GetComponent<BaseTower>(), "_towerNumber", n);
            Set(tower.GetComponent<BaseTower>(), "_towerName", "Unit " + n);
            Resources.Put("Tower/TowerPrefabs/Tower_" + n, tower);
        }
        var card = Off("UnitInvenItem", typeof(UnitInventoryItem));
        foreach (var p in new[] { "Top/Sprite - Tower", "Top/Sprite - Tear", "Top/Elements Icon/Sprite - Elements", "Bottom/Enchant/Sprite - MaxEnc" })
            At(card, p, typeof(UISprite));
        foreach (var p in new[] { "Top/Elements Icon/Label - Elements", "Bottom/Label - TowerClass", "Bottom/Label - TowerName", "Bottom/Enchant/Label - EnchantCnt" })
            At(card, p, typeof(UILabel));
        Resources.Put("UI/Prefabs/UnitInvenItem", card);

        At(Make("Unit Inventory Button"), "NewCnt/Label", typeof(UILabel));
        var inv = Off("Unit Inventory", typeof(UnitInventory));
        At(inv, "ItemSlot/Panel/ItemTable", typeof(UITable));
        At(inv, "ItemSlot/Panel/SelectSquare");
        At(inv, "Label - BoxCnt", typeof(UILabel));
        const string info = "SelectTowerInfo/";
        foreach (var p in new[] { "StatInfo/Stat/ATK/Label - Value", "StatInfo/Stat/ATK Speed/Label - Value", "StatInfo/Stat/Range/Label - Value",
                     "StatInfo/Stat/Critical/Label - Value", "StatInfo/Stat/Critical Damage/Label - Value", "MainInfo/Top/Elements Icon/Label - Elements",
                     "MainInfo/Top/Elements Icon/Label - Race", "MainInfo/Top/Elements Icon/Label - Awaken", "MainInfo/Bottom/Label - TowerClass",
                     "MainInfo/Bottom/Label - TowerName", "MainInfo/Bottom/Enchant/Label - EnchantCnt", "SideInfoTop/BaseAttackInfo/Label - Explan",
                     "SideInfoBtm/SpePoten/Label - Explan" })
            At(inv, info + p, typeof(UILabel));
        foreach (var p in new[] { "MainInfo/Top/Sprite - Tower", "MainInfo/Top/Elements Icon/Sprite - Elements", "MainInfo/Bottom/Enchant/Sprite - MaxEnc",
                     "SideInfoBtm/SpePoten/Sprite - PotenSelect", "SideInfoBtm/SpePoten/Slot_1/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_2/Sprite - Icon",
                     "SideInfoBtm/SpePoten/Slot_3/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_4/Sprite - Icon" })
            At(inv, info + p, typeof(UISprite));
        inv.SetActive(true);
        Ui.AddUI(inv, "UnitInventory");
        return inv.GetComponent<UnitInventory>();
    }

    protected int Held(int serial)
    {
        var cell = Materials.FindItem(serial);
        return cell == null ? 0 : cell.Item.ItemCnt;
    }

    /// <summary>The newest notice shown by SystemText.</summary>
    protected string Said()
    {
        var labels = GameObject.Find("SystemText").GetComponentsInChildren<SystemTextLabel>();
        return labels.Length == 0 ? null : labels.OrderBy(l => l.transform.localPosition.y).First().GetComponent<UILabel>().text;
    }

    protected static void NoErrors() { Xunit.Assert.True(Errors().Length == 0, string.Join("\n", Errors())); }

    /// <summary>
    /// TimeManager's clock taken from a server on this machine (its Date header), so that the
    /// game's time then runs with the frames.
    /// </summary>
    protected void ServerClock()
    {
        Serve(context => context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r"));
        Singleton<TimeManager>.Instance.Init(false);
        Frames(2);
    }
}
