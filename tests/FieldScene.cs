/*
 * Builds the field half of the main scene for the tests that derive from this class. The
 * constructor calls Build. Build makes the sound prefabs, the cameras and UI Root, four hidden
 * layers, and then each window. Every window is assembled while inactive and then registered with
 * UIManager under its key. PutPrefabs then supplies the unit, place, item, material and potential
 * prefabs, and only after that do the four managers' Init methods run. The protected properties
 * look up managers and windows again on every access, and Slot, Unit and Place reach tower places
 * by their index in TowerManager's list.
 */
using System;
using System.Linq;
using BitBenderGames;
using UnityEngine;

/// <summary>
/// The main scene's field part as BaseManager starts it: the objects and windows the unit jobs
/// look up by name, tower, unit-card, material and potential prefabs under their Resources
/// paths, and the managers' Init calls in BaseManager's order.
/// </summary>
public abstract class FieldScene : Play
{
    protected UIManager Ui => Singleton<UIManager>.Instance;
    protected TowerManager Towers => Singleton<TowerManager>.Instance;
    protected PlayerData Data => Singleton<PlayerData>.Instance;
    /// <summary>
    /// The window is fetched by key on every access, so this property only works after Build has
    /// registered "UnitInventory" through Window.
    /// </summary>
    protected UnitInventory Inventory => Ui.ExportUI("UnitInventory").GetComponent<UnitInventory>();
    protected MaterialInventoryWindow Materials => Ui.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>();
    protected TowerInfo Info => Ui.ExportUI("TowerInfo").GetComponent<TowerInfo>();

    /// <summary>
    /// A base constructor runs before a derived constructor's body, so every derived test finds the
    /// scene and the initialised managers already in place.
    /// </summary>
    protected FieldScene() { Build(); }

    /// <summary>The scene as a start of the game builds it (again after EngineLoop.Restart).</summary>
    protected void Build()
    {
        // Splitting on single spaces yields 19 names, and each one becomes a Sound/<name> prefab
        // carrying AudioSource and SoundEffect.
        foreach (var sound in "SummonUnit WindAttack DropIce Earthquake LeafAttack ShadowAttack DropFire DropLightning ChainLightning ShadowLoop FireLoop WindLoop HolyAttack HitSound ArrowSound HeartSound SuriSound BackIdle BackWar".Split(' '))
            Prefab("Sound/" + sound, typeof(AudioSource), typeof(SoundEffect));
        var root = Make("UI Root");
        Child(root, "UI Camera", typeof(Camera));
        Child(root, "1. InGameEffect - Panel");
        // The "MainCamera" tag is the one Unity's Camera.main searches for.
        Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera)).tag = "MainCamera";
        At(Make("2. BG - Panel"), "Top UI/Right");
        // Each of these layers is deactivated before AddUI, so its key is registered pointing at
        // an inactive object.
        foreach (var key in new[] { "Fade", "Fade2", "Fade3", "SellWindow" })
        {
            var layer = Make(key);
            layer.SetActive(false);
            Ui.AddUI(layer, key);
        }

        // The label prefab has to exist before the next line, which hands it to SystemText through
        // "_textobj".
        var label = Prefab("UI/Prefabs/Label - System", typeof(UILabel), typeof(SystemTextLabel));
        Window("SystemText", typeof(SystemText), go => Set(go.GetComponent<SystemText>(), "_textobj", label));
        Window("MyGold", typeof(CurrentGoldUI), go => Leaves(go, "Icon", "Back", "Label - Gold", "Label - AmountValue"));
        Window("GemUI", typeof(CurrentGemUI), go => Leaves(go, "Icon", "Back", "Label - Gem"));
        // This button is never registered with UIManager; only its NewCnt/Label leaf is built
        // under it.
        Leaves(Make("Unit Inventory Button"), "NewCnt/Label");
        Window("MaterialInventoryBtn", typeof(MaterialInventoryWindowBtn), go => At(go, "NewCnt"));

        Window("UnitInventory", typeof(UnitInventory), go =>
        {
            At(go, "ItemSlot/Panel/ItemTable", typeof(UITable));
            Leaves(go, "ItemSlot/Panel/SelectSquare", "Label - BoxCnt");
            StatLabels(go, "SelectTowerInfo/StatInfo/Stat/");
            Leaves(go, "SelectTowerInfo/MainInfo/Top/Sprite - Tower", "SelectTowerInfo/SideInfoTop/BaseAttackInfo/Label - Explan");
            MainInfo(go, "SelectTowerInfo/MainInfo/");
            PotenSlots(go, "SelectTowerInfo/SideInfoBtm/SpePoten/");
        });
        Window("TowerInfo", typeof(TowerInfo), go =>
        {
            go.AddComponent<TweenPosition>();
            // StatLabels must run first: it creates the five StatInfo/Stat nodes that the
            // following Find calls need. Without them Find returns null and ".gameObject" throws.
            StatLabels(go, "StatInfo/Stat/");
            // Only TowerInfo receives tooltips on its five stat rows; the same rows in the unit
            // inventory get labels only.
            foreach (var stat in new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage" })
                go.transform.Find("StatInfo/Stat/" + stat).gameObject.AddComponent<ToolTipObject>();
            Leaves(go, "MainInfo/Top/Sprite - Tower", "SideInfoTop/BaseAttackInfo/Label - Explan", "BottomBtn/UpgradeBtn", "BottomBtn/ItemSlotBtn");
            MainInfo(go, "MainInfo/");
            PotenSlots(go, "SideInfoBtm/SpePoten/");
        });
        Window("ItemSlotWindow", typeof(ItemSlotWindow), go =>
        {
            go.AddComponent<TweenPosition>();
            // This builds six slots, Slot0 to Slot5, and each one gets an item sprite and an
            // enchant-count label.
            for (int i = 0; i < 6; i++) Leaves(go, "ItemSlot/Parent/Slot" + i + "/Sprite - Item", "ItemSlot/Parent/Slot" + i + "/Label - EnchantCnt");
            Leaves(go, "ItemSlot/SelectItem", "Explan/Label - Explan");
        });
        Window("ReadyGo", typeof(ReadyGoUI), go =>
        {
            Leaves(go, "Ready/Sprite - Main", "Ready/Sprite - Deco1", "Ready/Sprite - Deco2");
            At(go, "Go/Sprite - Main", typeof(TweenAlpha));
        });
        Window("RewardWindow", typeof(RewardWindow), go =>
        {
            Leaves(go, "Reward/Panel/ItemTable", "Base/BtnGroup/admultibtn", "Stage/Label - ClearDungeon", "Stage/Label - ClearMon");
            // Ten damage rows, Item0 to Item9, each carry a ResultDmgItem and its three widgets.
            for (int i = 0; i < 10; i++)
            {
                var row = At(go, "Dps/Panel/ItemTable/Item" + i, typeof(ResultDmgItem));
                Leaves(row, "Char/Sprite - Sprite", "Char/Label", "Label - Dmg");
            }
        });
        Window("StatusWindow", typeof(StatusWindow), go =>
        {
            Leaves(go, "Panel", "Panel2", "Stat", "EtcStat");
            foreach (var tab in new[] { "AttackBtn", "EtcBtn" }) Leaves(At(go, "BtnGroup/" + tab, typeof(StatusBtn)), "Label");
            // Panel holds eleven status items (StatusItem0 to StatusItem10), and Panel2 holds six.
            for (int i = 0; i < 11; i++) StatusItem(go, "Panel/ItemTable/StatusItem" + i);
            for (int i = 0; i < 6; i++) StatusItem(go, "Panel2/ItemTable/StatusItem" + i);
            StatLabels(go, "Stat/");
            foreach (var e in new[] { "Fire", "Water", "Leaf", "Light", "Dark", "Non" }) Leaves(go, "Stat/Element/" + e + " Element/Label - Value");
            foreach (var e in new[] { "PlusGold", "PlusHp", "PlusRepeatCnt", "PlusInventoryCnt", "ATK", "Critical Damage" }) Leaves(go, "EtcStat/" + e + "/Label - Value");
        });
        Window("MaterialInventoryWindow", typeof(MaterialInventoryWindow), go =>
        {
            At(go, "ItemSlot/Panel/ItemParent", typeof(UITable));
            Leaves(go, "ItemSlot/Panel/ItemSelect", "ItemExplan/Label - Explan");
        });
        Window("EnchantWindow", typeof(EnchantWindow), go =>
        {
            foreach (var row in new[] { "Label - EnchantCnt", "Label - Atk" })
                Leaves(go, "Content/" + row + "/Detail/Label - Current", "Content/" + row + "/Detail/Label - Next");
            Leaves(go, "Content/Label - SuccessPer/Detail/Label", "Content/Label - Cost/Detail/Label");
        });
        Window("UpgradeWindow", typeof(UpgradeWindow), go =>
        {
            foreach (var row in new[] { "Label - Class", "Label - Atk", "Label - Spd", "Label - Poten" })
                Leaves(go, "Content/" + row + "/Detail/Label - Current", "Content/" + row + "/Detail/Label - Next");
            Leaves(go, "Content/Label - Cost/Detail/Label", "Content/Label - Cost/Detail/Sprite");
        });
        Window("Option Window", typeof(GameOption), go =>
        {
            foreach (var (field, type) in new[] { ("_baseSoundObj", typeof(OnOffButton)), ("_effectSoundObj", typeof(OnOffButton)), ("_eff", typeof(EffectOnOff)), ("_touchScroll", typeof(OptionScrollBar)) })
            {
                var part = Child(go, field);
                part.SetActive(false);
                part.AddComponent(type);
                Set(go.GetComponent<GameOption>(), field, part);
            }
        });

        // The prefabs are placed before any of the Init calls below run.
        PutPrefabs();
        Singleton<EffectPoolManager>.Instance.InitEffectManager();
        Towers.InitTowerManager();
        Singleton<BuffManager>.Instance.InitBuffManager();
        Singleton<QuestManager>.Instance.InitQuestManager();
    }

    private void PutPrefabs()
    {
        // This makes units 0 to 54 as class 0, then unit 600 as class 1, for 56 tower prefabs in
        // all.
        for (int n = 0; n < 55; n++) TowerPrefab(n, "Unit" + n, 0);
        TowerPrefab(600, "Boss Hunter", 1);

        // The place prefab gets the "TowerPlace" tag and a "Select Square" leaf.
        Prefab("Tower/TowerPlace", go => { go.tag = "TowerPlace"; Leaves(go, "Select Square"); }, typeof(TowerPlace));
        Prefab("UI/Prefabs/UnitInvenItem", go => { Leaves(go, "Top/Sprite - Tower", "Top/Sprite - Tear"); MainInfo(go, ""); }, typeof(UnitInventoryItem));
        Prefab("UI/Prefabs/Material Inventory Item", go => Leaves(go, "Sprite - Item", "Label - Cnt"), typeof(MaterialInventoryItem), typeof(ToolTipObject));
        // Two materials are made, both costing 1: serial 2 "Stone" with "_useItem" false, and
        // serial 3 "Summon Ticket" with it true.
        Material(2, "Stone", false);
        Material(3, "Summon Ticket", true);
        Prefab("MaterialItem/RuneItem", typeof(RuneItem));
        // This covers potentials 0 to 45 and then 500 to 505, 52 in all. Each one gets stat type 0
        // and value 0.
        foreach (var n in Enumerable.Range(0, 46).Concat(Enumerable.Range(500, 6))) Poten(n, 0, 0f);
    }

    /// <summary>A unit prefab: base attack 100, speed 1, range 10, crit 10% x1.5, element Fire.</summary>
    protected static GameObject TowerPrefab(int number, string name, int towerClass)
    {
        // The unit number alone decides the Resources path, so numbers 5 and 600 give
        // "Tower/TowerPrefabs/Tower_5" and "Tower/TowerPrefabs/Tower_600".
        var go = Prefab("Tower/TowerPrefabs/Tower_" + number, typeof(Animator), typeof(AbilityStat), typeof(NormalTower));
        var tower = go.GetComponent<NormalTower>();
        Set(tower, "_towerNumber", number);
        Set(tower, "_towerName", name);
        // The description is built from the number, so unit 7 reads "unit 7".
        Set(tower, "_towerExplan", "unit " + number);
        Set(tower, "_twClass", towerClass);
        var a = go.GetComponent<AbilityStat>();
        // The d suffix makes every value a double, including the attack speed 1 and the range 10.
        foreach (var (f, v) in new[] { ("_oriAtkDmg", 100d), ("_oriAtkSpd", 1d), ("_oriAtkRange", 10d), ("_oriCriPer", 10d), ("_oriCriDmg", 1.5d) }) Set(a, f, v);
        return go;
    }

    /// <summary>A stat potential prefab Poten_n of the given StatPoten.StatType.</summary>
    protected static void Poten(int number, int statType, float value)
    {
        // The number sets the path, the serial, the title, the description and the sprite name.
        // For 500 these are "Poten/Poten_500", "Poten500", "potential 500" and "Poten_500".
        var poten = Prefab("Poten/Poten_" + number, typeof(StatPoten)).GetComponent<StatPoten>();
        Set(poten, "_serialNumber", number);
        Set(poten, "_titleStr", "Poten" + number);
        Set(poten, "_explanStr", "potential " + number);
        Set(poten, "_spritename", "Poten_" + number);
        Set(poten, "_statValue", value);
        Set(poten, "_statType", statType);
    }

    private static void Material(int serial, string name, bool usable)
    {
        var item = Prefab("MaterialItem/MaterialItem" + serial, typeof(MaterialItem)).GetComponent<MaterialItem>();
        Set(item, "_serialNumber", serial);
        Set(item, "_itemName", name);
        Set(item, "_useItem", usable);
        Set(item, "_itemCost", 1);
    }

    /// <summary>A window as its prefab holds it: parts built first, then woken, then registered under key.</summary>
    protected GameObject Window(string key, Type component, Action<GameObject> parts)
    {
        var go = new GameObject(key);
        go.SetActive(false);
        go.AddComponent(component);
        parts(go);
        go.SetActive(true);
        // The window is registered only after it is active, and any later lookup by key gets this
        // same object.
        Ui.AddUI(go, key);
        return go;
    }

    /// <summary>A scene button with its inspector type set (enum field by number).</summary>
    protected static GameObject Button(Type component, string field, int type, GameObject parent = null)
    {
        // The object is named after the component type plus the type number, so a button of type 2
        // gets its type's name followed by "2".
        var go = new GameObject(component.Name + type);
        go.SetActive(false);
        // The parent is attached while the object is still inactive, so the component wakes
        // already in place under it.
        if (parent != null) go.transform.parent = parent.transform;
        var c = go.AddComponent(component);
        // When field is null the component keeps its default, and the number is then used only in
        // the name.
        if (field != null) Set(c, field, type);
        Leaves(go, "Label");
        go.SetActive(true);
        return go;
    }

    /// <summary>Widgets at these paths: each leaf holds a UILabel and a UISprite.</summary>
    protected static void Leaves(GameObject root, params string[] paths)
    {
        // A path that shares a prefix with an earlier one goes through At again, with the same two
        // component types.
        foreach (var p in paths) At(root, p, typeof(UILabel), typeof(UISprite));
    }

    private static void StatLabels(GameObject go, string prefix)
    {
        // The five stats run in a fixed order: ATK, ATK Speed, Range, Critical and Critical
        // Damage. Each gets a "<prefix><stat>/Label - Value" leaf.
        foreach (var stat in new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage" }) Leaves(go, prefix + stat + "/Label - Value");
    }

    private static void MainInfo(GameObject go, string prefix)
    {
        Leaves(go, prefix + "Top/Elements Icon/Sprite - Elements", prefix + "Top/Elements Icon/Label - Elements",
            prefix + "Top/Elements Icon/Label - Race", prefix + "Top/Elements Icon/Label - Awaken",
            prefix + "Bottom/Label - TowerClass", prefix + "Bottom/Label - TowerName",
            prefix + "Bottom/Enchant/Label - EnchantCnt", prefix + "Bottom/Enchant/Sprite - MaxEnc");
    }

    private static void PotenSlots(GameObject go, string prefix)
    {
        Leaves(go, prefix + "Sprite - PotenSelect", prefix + "Label - Explan");
        // The slots are numbered from 1, so the names run Slot_1 to Slot_4.
        for (int i = 1; i <= 4; i++) Leaves(go, prefix + "Slot_" + i + "/Sprite - Icon");
    }

    private static void StatusItem(GameObject go, string path)
    {
        // The StatusItem component is added at the item path itself, and the two leaves are built
        // beneath that node.
        Leaves(At(go, path, typeof(StatusItem)), "Main/Label - Explan", "Main/Btn/Label - Cost");
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a key that was never saved.
    /// </summary>
    protected static string Pref(string key) => PlayerPrefs.GetString(key);

    /// <summary>
    /// The index follows the order of TowerManager's place list.
    /// </summary>
    protected GameObject Slot(int i) => Towers.GetTPList()[i].gameObject;

    /// <summary>
    /// The result is null when the place holds no tower. It is also null when the tower object
    /// carries no BaseTower.
    /// </summary>
    protected BaseTower Unit(int i) => Slot(i).GetComponent<TowerPlace>().MyTower?.GetComponent<BaseTower>();

    /// <summary>Puts a unit on slot i the way saved data is loaded (TowerManager.AddTower).</summary>
    protected BaseTower Place(int i, int number, int enchant = 0, string towerClass = "NormalTower", int awaken = 0)
    {
        // The value returned is read back from the slot, so it is whatever AddTower left there.
        Towers.AddTower(Slot(i), number, enchant, towerClass, awaken);
        return Unit(i);
    }
}
