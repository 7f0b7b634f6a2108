/*
 * Builds the part of the main scene that the unit windows need, on top of the Play test base, and
 * offers helpers to seed data and make buttons. The constructor makes the cameras, UI Root, sound
 * prefabs and fades, then builds each window through Window. Window adds widgets while the object
 * is inactive, runs setup, then activates it and registers it under a UIManager key. Materials,
 * Units and Info look their windows up through that key. Material, Poten and Tower fill private
 * fields by name with fixed values. SavedUnits and PlaceAndSelect write PlayerPrefs keys before
 * calling PlayerData's loaders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BitBenderGames;
using UnityEngine;

/// <summary>
/// The main scene's part that the unit windows (awaken, reroll, runes, inventories, books) look up:
/// UI Root, the fades, SystemText, the gem counter, the material and unit inventories, TowerInfo and
/// the rune slot panel, each built as its prefab's hierarchy and registered under its UIManager key.
/// </summary>
public abstract class UnitWindowsPlay : Play
{
    /// <summary>
    /// Each property looks the object up again on every access instead of caching it, so it always
    /// follows whatever is registered under the key.
    /// </summary>
    protected static UIManager Ui { get { return Singleton<UIManager>.Instance; } }
    protected static MaterialInventoryWindow Materials { get { return Ui.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>(); } }
    protected static UnitInventory Units { get { return Ui.ExportUI("UnitInventory").GetComponent<UnitInventory>(); } }
    protected static TowerInfo Info { get { return Ui.ExportUI("TowerInfo").GetComponent<TowerInfo>(); } }

    protected UnitWindowsPlay()
    {
        // The MainCamera tag is what Camera.main searches for.
        Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera)).tag = "MainCamera";
        var root = Make("UI Root");
        Make("UI Camera", root, typeof(Camera));
        Make("1. InGameEffect - Panel", root);
        At(root, "2. BG - Panel/Top UI/Right");
        // Only one effect prefab is made, and the same loaded object is put under every listed
        // sound path.
        Prefab("Sound/Effect", typeof(AudioSource), typeof(SoundEffect));
        foreach (var s in new[] { "SummonUnit", "WindAttack", "DropIce", "Earthquake", "LeafAttack", "ShadowAttack", "DropFire", "DropLightning",
            "ChainLightning", "ShadowLoop", "FireLoop", "WindLoop", "HolyAttack", "HitSound", "ArrowSound", "HeartSound", "SuriSound", "BackIdle", "BackWar" })
            Resources.Put("Sound/" + s, (GameObject)Resources.Load("Sound/Effect"));
        // Each fade is registered inactive under its own name as key.
        foreach (var key in new[] { "Fade", "Fade2", "Fade3" })
        {
            var fade = Make(key);
            fade.SetActive(false);
            Ui.AddUI(fade, key);
        }
        Prefab("UI/SystemTextLabel", typeof(UILabel), typeof(SystemTextLabel));
        // Setup runs before activation, so _textobj already holds the label prefab when the
        // component wakes.
        Window<SystemText>("SystemText", t => Set(t, "_textobj", Resources.Load("UI/SystemTextLabel")));
        Window<CurrentGemUI>("GemUI", null, "Icon", "Back", "Label");
        Window<MaterialInventoryWindowBtn>("MaterialInventoryBtn", null, "NewCnt");
        Window<MaterialInventoryWindow>("MaterialInventoryWindow", w => { At(w, "ItemSlot/Panel/ItemParent", typeof(UITable)); At(w, "ItemSlot/Panel/ItemSelect"); },
            "ItemExplan/Label - Explan");
        At(Make("Unit Inventory Button"), "NewCnt/Label", typeof(UILabel));
        Window<UnitInventory>("UnitInventory", w => { At(w, "ItemSlot/Panel/ItemTable", typeof(UITable)); At(w, "ItemSlot/Panel/SelectSquare"); },
            Panel("SelectTowerInfo/").Append("Label - BoxCnt").ToArray());
        Window<TowerInfo>("TowerInfo", w =>
        {
            w.gameObject.AddComponent<TweenPosition>();
            foreach (var stat in new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage" }) At(w, "StatInfo/Stat/" + stat, typeof(ToolTipObject));
            At(w, "BottomBtn/UpgradeBtn");
            At(w, "BottomBtn/ItemSlotBtn");
        }, Panel("").ToArray());
        Window<ItemSlotWindow>("ItemSlotWindow", w => { w.gameObject.AddComponent<TweenPosition>(); At(w, "ItemSlot/SelectItem"); },
            Enumerable.Range(0, 6).SelectMany(i => new[] { "ItemSlot/Parent/Slot" + i + "/Sprite - Item", "ItemSlot/Parent/Slot" + i + "/Label - EnchantCnt" })
                .Append("Explan/Label - Explan").ToArray());
        Window<GameOption>("Option Window", o =>
        {
            Set(o, "_baseSoundObj", Switch(o, "Base", typeof(OnOffButton)));
            Set(o, "_effectSoundObj", Switch(o, "Effect", typeof(OnOffButton)));
            Set(o, "_eff", Switch(o, "EffectOnOff", typeof(EffectOnOff)));
            Set(o, "_touchScroll", At(o, "Touch", typeof(OptionScrollBar)));
        });
        Singleton<QuestManager>.Instance.InitQuestManager();

        Prefab("UI/Prefabs/UnitInvenItem", p => Widgets(p, "Top/Sprite - Tower", "Top/Sprite - Tear",
            "Top/Elements Icon/Sprite - Elements", "Top/Elements Icon/Label - Elements", "Bottom/Label - TowerClass", "Bottom/Label - TowerName",
            "Bottom/Enchant/Label - EnchantCnt", "Bottom/Enchant/Sprite - MaxEnc"), typeof(UnitInventoryItem));
        Prefab("UI/Prefabs/Material Inventory Item", p => Widgets(p, "Sprite - Item", "Label - Cnt"), typeof(MaterialInventoryItem), typeof(ToolTipObject));
        Prefab("MaterialItem/RuneItem", typeof(RuneItem));
        // Materials 3, 4 and 6 are made, and only serial 3 is marked usable.
        foreach (var n in new[] { 3, 4, 6 }) Material(n, n == 3);
        // Potentials 0 to 45 and 500 to 505 are made: 46 + 6 = 52 prefabs.
        foreach (var n in Enumerable.Range(0, 46).Concat(Enumerable.Range(500, 6))) Poten(n);
    }

    /// <summary>The paths of the selected-unit panel shared by TowerInfo, the unit inventory and the unit book.</summary>
    protected static IEnumerable<string> Panel(string prefix)
    {
        // 13 fixed paths, with 5 stat value labels and 4 slot icons added below, give 22 in all.
        var paths = new List<string> { "MainInfo/Top/Sprite - Tower", "MainInfo/Top/Elements Icon/Sprite - Elements", "MainInfo/Top/Elements Icon/Label - Elements",
            "MainInfo/Top/Elements Icon/Label - Race", "MainInfo/Top/Elements Icon/Label - Awaken", "MainInfo/Bottom/Label - TowerClass",
            "MainInfo/Bottom/Label - TowerName", "MainInfo/Bottom/Enchant/Label - EnchantCnt", "MainInfo/Bottom/Enchant/Sprite - MaxEnc",
            "SideInfoTop/BaseAttackInfo/Label - Explan", "SideInfoBtm/Label - Explan", "SideInfoBtm/SpePoten/Sprite - PotenSelect", "SideInfoBtm/SpePoten/Label - Explan" };
        paths.AddRange(new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage" }.Select(s => "StatInfo/Stat/" + s + "/Label - Value"));
        paths.AddRange(Enumerable.Range(1, 4).Select(i => "SideInfoBtm/SpePoten/Slot_" + i + "/Sprite - Icon"));
        // The prefix is joined as given, so a caller passes its own trailing slash.
        return paths.Select(p => prefix + p);
    }

    /// <summary>NGUI widgets at paths: a last part named "Sprite..." is a UISprite, any other a UILabel.</summary>
    protected static void Widgets(GameObject root, params string[] paths)
    {
        // For "Top/Sprite - Tower" the last part starts with "Sprite", which gives a UISprite. For
        // "Bottom/Label - TowerClass" it gives a UILabel. A path with no '/' has LastIndexOf -1,
        // plus 1 gives 0, so the whole string is tested.
        foreach (var p in paths)
            At(root, p, p.Substring(p.LastIndexOf('/') + 1).StartsWith("Sprite") ? typeof(UISprite) : typeof(UILabel));
    }

    /// <summary>A window as its prefab's instance in the scene: built inactive, then woken (most hide themselves) and registered.</summary>
    protected static T Window<T>(string key, Action<T> setup, params string[] widgets) where T : Component
    {
        var go = new GameObject(key);
        // Children, widgets and setup are all in place before the component's first wake-up, which
        // comes only at SetActive(true).
        go.SetActive(false);
        Widgets(go, widgets);
        var window = go.AddComponent<T>();
        setup?.Invoke(window);
        go.SetActive(true);
        Ui.AddUI(go, key);
        return window;
    }

    /// <summary>
    /// Makes the option child with the given component, plus its Label and Switch children, and
    /// wires them into that component's _label and _switch.
    /// </summary>
    private static GameObject Switch(Component option, string name, Type type)
    {
        var go = At(option, name, type);
        Set(go.GetComponent(type), "_label", At(go, "Label", typeof(UILabel)));
        Set(go.GetComponent(type), "_switch", At(go, "Switch"));
        return go;
    }

    protected static void Material(int serial, bool usable = false, string sprite = null, bool rune = false)
    {
        // Also runs the field setup on the prefab and hands the prefab back; that result is not
        // used here.
        Prefab("MaterialItem/MaterialItem" + serial, typeof(MaterialItem)).Also(p =>
        {
            var item = p.GetComponent<MaterialItem>();
            Set(item, "_serialNumber", serial);
            Set(item, "_itemName", "Item " + serial);
            // Without a sprite name, serial 3 gets "Item_3".
            Set(item, "_spriteName", sprite ?? "Item_" + serial);
            Set(item, "_itemCost", 1);
            Set(item, "_useItem", usable);
            Set(item, "_runeItem", rune);
            Set(item, "_itemExplan", "About^" + serial);
        });
    }

    protected static void Poten(int serial)
    {
        // Every potential gets the same stat value of 0.1.
        var poten = Prefab("Poten/Poten_" + serial, typeof(StatPoten)).GetComponent<StatPoten>();
        Set(poten, "_serialNumber", serial);
        Set(poten, "_titleStr", "Poten " + serial);
        Set(poten, "_explanStr", "Does " + serial);
        Set(poten, "_spritename", "Poten_" + serial);
        Set(poten, "_statValue", 0.1f);
    }

    /// <summary>A unit prefab: attack 100, speed 1, range 10, critical 10% x1.5.</summary>
    protected static GameObject Tower(int number, string element = "Non", params string[] paths)
    {
        // The stats are set as doubles: attack 100, speed 1, range 10, critical 10 and critical
        // damage 1.5.
        var go = Prefab("Tower/TowerPrefabs/Tower_" + number, typeof(Animator), typeof(AbilityStat), typeof(NormalTower));
        var ability = go.GetComponent<AbilityStat>();
        Set(ability, "_oriAtkDmg", 100d);
        Set(ability, "_oriAtkSpd", 1d);
        Set(ability, "_oriAtkRange", 10d);
        Set(ability, "_oriCriPer", 10d);
        Set(ability, "_oriCriDmg", 1.5d);
        Set(ability, "_myElement", element);
        var tower = go.GetComponent<NormalTower>();
        Set(tower, "_towerNumber", number);
        Set(tower, "_towerName", "Unit " + number);
        Set(tower, "_towerExplan", "Shoots^far");
        // Each extra path holds this same object, so every number listed there loads tower number
        // 0.
        foreach (var p in paths) Resources.Put(p, go);
        return go;
    }

    /// <summary>One unit prefab under every number a summon can give (0 to 54).</summary>
    protected static void AllTowers()
    {
        // Numbers 0 to 54, 55 in all, share one prefab named "Unit 0".
        Tower(0, "Non", Enumerable.Range(1, 54).Select(i => "Tower/TowerPrefabs/Tower_" + i).ToArray());
    }

    /// <summary>Units saved in the unit inventory ("number_enchant_class_awaken"), loaded as the game loads them.</summary>
    protected static void SavedUnits(params string[] units)
    {
        // The count is written first, then the keys UnitInvSlot0 to UnitInvSlot(n-1). The load
        // must come after all the writes.
        PlayerPrefs.SetInt("UnitInventoryCnt", units.Length);
        for (int i = 0; i < units.Length; i++) PlayerPrefs.SetString("UnitInvSlot" + i, units[i]);
        Singleton<PlayerData>.Instance.LoadUnitInventory();
    }

    /// <summary>The field: ten slots and the tower pool (TowerManager's own start).</summary>
    protected static void Field()
    {
        Prefab("Tower/TowerPlace", p => { Make("Select", p); p.tag = "TowerPlace"; }, typeof(TowerPlace));
        AllTowers();
        Singleton<EffectPoolManager>.Instance.InitEffectManager();
        Singleton<TowerManager>.Instance.InitTowerManager();
    }

    /// <summary>A unit saved on field slot 0 and loaded as the game loads it (TowerPlace0 keys), then tapped: range circle and TowerInfo.</summary>
    protected static BaseTower PlaceAndSelect(string towerClass = "NormalTower", int awaken = 0, string potens = "", params string[] runes)
    {
        // Tower number 0 and enchant 0 are fixed; only the class and awaken vary, for example
        // "0_0_NormalTower_0".
        PlayerPrefs.SetString("TowerPlace0", "0_0_" + towerClass + "_" + awaken);
        PlayerPrefs.SetString("TowerPlace0Poten", potens);
        PlayerPrefs.SetInt("TowerPlace0ItemSlotCnt", runes.Length);
        for (int i = 0; i < runes.Length; i++) PlayerPrefs.SetString("TowerPlace0ItemSlot" + i, runes[i]);
        var tm = Singleton<TowerManager>.Instance;
        // The first place is tapped through ActiveRangeCircle. TowerInfo is then opened for
        // TowerManager's SelectedTower, which is also the tower returned.
        Singleton<PlayerData>.Instance.LoadTower(tm.GetTPList());
        tm.ActiveRangeCircle(tm.GetTPList()[0].gameObject);
        Info.ActiveInfoWindow(tm.SelectedTower.GetComponent<BaseTower>());
        return tm.SelectedTower.GetComponent<BaseTower>();
    }

    /// <summary>A button of the given type (its enum field set as in the inspector before it wakes).</summary>
    protected static GameObject Button<T>(string type, string typeField = "_btnType", string useField = null, string use = null) where T : Component
    {
        // The object is named after the type and value, for example "InventoryBtn Open".
        var go = new GameObject(typeof(T).Name + " " + type);
        go.SetActive(false);
        var b = go.AddComponent<T>();
        // The value is set while the object is inactive, so it is in place before the component
        // wakes.
        Set(b, typeField, type);
        // The second field is set only when a field name is given.
        if (useField != null) Set(b, useField, use);
        go.SetActive(true);
        return go;
    }

    protected static int Count(int serial)
    {
        var item = Materials.FindItem(serial);
        // A serial with no item in the window counts as 0.
        return item == null ? 0 : item.Item.ItemCnt;
    }


}

internal static class AlsoExtension
{
    /// <summary>
    /// Runs the action on the object and returns that same object, so calls can chain on a newly
    /// made prefab.
    /// </summary>
    public static GameObject Also(this GameObject go, Action<GameObject> action) { action(go); return go; }
}
