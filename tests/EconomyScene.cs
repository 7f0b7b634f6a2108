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
public abstract class EconomyScene : Play, IDisposable
{
    protected UIManager Ui;
    protected PlayerData Data;
    protected MaterialInventoryWindow Materials;
    private HttpListener _server;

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
        Node(Make("UI Root"), "UI Camera", typeof(Camera));
        Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera)).tag = "MainCamera";
        foreach (var s in Sounds) Prefab("Sound/" + s, typeof(AudioSource), typeof(SoundEffect));
        Ui = Singleton<UIManager>.Instance;
        Data = Singleton<PlayerData>.Instance;
        Singleton<QuestManager>.Instance.InitQuestManager();

        var reward = Off("RewardWindow", typeof(RewardWindow));
        foreach (var p in new[] { "Reward/Panel/ItemTable", "Base/BtnGroup/admultibtn" }) Node(reward, p);
        foreach (var p in new[] { "Stage/Label - ClearDungeon", "Stage/Label - ClearMon" }) Node(reward, p, typeof(UILabel));
        for (int i = 0; i < 10; i++)
        {
            var row = Node(reward, "Dps/Panel/ItemTable/Item" + i, typeof(ResultDmgItem));
            Node(row, "Char/Sprite - Sprite", typeof(UISprite));
            Node(row, "Char/Label", typeof(UILabel));
            Node(row, "Label - Dmg", typeof(UILabel));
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
        foreach (var n in new[] { "Sprite", "Icon", "Label - Value", "Label - AmountValue" }) Node(gold, n, typeof(UILabel));
        gold.AddComponent<CurrentGoldUI>();
        Ui.AddUI(gold, "MyGold");
        var gem = Make("MyGem");
        foreach (var n in new[] { "Sprite", "Icon", "Label - Value" }) Node(gem, n, typeof(UILabel));
        gem.AddComponent<CurrentGemUI>();

        for (int i = 1; i <= 4; i++) MaterialPrefab(i);
        var matBtn = Make("Material Inventory Button");
        Node(matBtn, "NewCnt");
        matBtn.AddComponent<MaterialInventoryWindowBtn>();
        var cell = Off("Material Inventory Item", typeof(ToolTipObject), typeof(MaterialInventoryItem));
        Node(cell, "Sprite - Item", typeof(UISprite));
        Node(cell, "Label - Cnt", typeof(UILabel));
        Resources.Put("UI/Prefabs/Material Inventory Item", cell);
        var inv = Off("Material Inventory Window", typeof(MaterialInventoryWindow));
        Node(inv, "ItemSlot/Panel/ItemParent", typeof(UITable));
        Node(inv, "ItemSlot/Panel/ItemSelect");
        Node(inv, "ItemExplan/Label - Explan", typeof(UILabel));
        inv.SetActive(true);
        Ui.AddUI(inv, "MaterialInventoryWindow");
        Materials = inv.GetComponent<MaterialInventoryWindow>();
    }

    void IDisposable.Dispose()
    {
        _server?.Close();
        Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", null);
        Dispose();
    }

    /// <summary>A scene object built inactive, so its components wake only when it is shown.</summary>
    protected static GameObject Off(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The object at a child path under root, made where missing, with components added to it.</summary>
    protected static GameObject Node(GameObject root, string path, params Type[] components)
    {
        Transform t = root.transform;
        foreach (var part in path.Split('/'))
            t = t.Find(part) ?? Make(part, t.gameObject).transform;
        foreach (var c in components) t.gameObject.AddComponent(c);
        return t.gameObject;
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
            var item = Node(window, (i < 11 ? "Panel/ItemTable/StatusItem" + i : "Panel2/ItemTable/StatusItem" + (i - 11)), typeof(StatusItem));
            SetEnum(item.GetComponent<StatusItem>(), "_eleType", i < 11 ? i : EtcTypes[i - 11]);
            Node(item, "Main/Label - Explan", typeof(UILabel));
            Node(item, "Main/Btn/Label - Cost", typeof(UILabel));
        }
        SetEnum(Node(window, "BtnGroup/AttackBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<StatusBtn>(), "_state", 2);
        SetEnum(Node(window, "BtnGroup/EtcBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<StatusBtn>(), "_state", 3);
        foreach (var s in new[] { "ATK", "ATK Speed", "Range", "Critical", "Critical Damage", "Element/Fire Element", "Element/Water Element",
                     "Element/Leaf Element", "Element/Light Element", "Element/Dark Element", "Element/Non Element" })
            Node(window, "Stat/" + s + "/Label - Value", typeof(UILabel));
        foreach (var s in new[] { "PlusGold", "PlusHp", "PlusRepeatCnt", "PlusInventoryCnt", "ATK", "Critical Damage" })
            Node(window, "EtcStat/" + s + "/Label - Value", typeof(UILabel));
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
            Node(card, p, typeof(UISprite));
        foreach (var p in new[] { "Top/Elements Icon/Label - Elements", "Bottom/Label - TowerClass", "Bottom/Label - TowerName", "Bottom/Enchant/Label - EnchantCnt" })
            Node(card, p, typeof(UILabel));
        Resources.Put("UI/Prefabs/UnitInvenItem", card);

        Node(Make("Unit Inventory Button"), "NewCnt/Label", typeof(UILabel));
        var inv = Off("Unit Inventory", typeof(UnitInventory));
        Node(inv, "ItemSlot/Panel/ItemTable", typeof(UITable));
        Node(inv, "ItemSlot/Panel/SelectSquare");
        Node(inv, "Label - BoxCnt", typeof(UILabel));
        const string info = "SelectTowerInfo/";
        foreach (var p in new[] { "StatInfo/Stat/ATK/Label - Value", "StatInfo/Stat/ATK Speed/Label - Value", "StatInfo/Stat/Range/Label - Value",
                     "StatInfo/Stat/Critical/Label - Value", "StatInfo/Stat/Critical Damage/Label - Value", "MainInfo/Top/Elements Icon/Label - Elements",
                     "MainInfo/Top/Elements Icon/Label - Race", "MainInfo/Top/Elements Icon/Label - Awaken", "MainInfo/Bottom/Label - TowerClass",
                     "MainInfo/Bottom/Label - TowerName", "MainInfo/Bottom/Enchant/Label - EnchantCnt", "SideInfoTop/BaseAttackInfo/Label - Explan",
                     "SideInfoBtm/SpePoten/Label - Explan" })
            Node(inv, info + p, typeof(UILabel));
        foreach (var p in new[] { "MainInfo/Top/Sprite - Tower", "MainInfo/Top/Elements Icon/Sprite - Elements", "MainInfo/Bottom/Enchant/Sprite - MaxEnc",
                     "SideInfoBtm/SpePoten/Sprite - PotenSelect", "SideInfoBtm/SpePoten/Slot_1/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_2/Sprite - Icon",
                     "SideInfoBtm/SpePoten/Slot_3/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_4/Sprite - Icon" })
            Node(inv, info + p, typeof(UISprite));
        inv.SetActive(true);
        Ui.AddUI(inv, "UnitInventory");
        return inv.GetComponent<UnitInventory>();
    }

    /// <summary>Sets a serialised enum field by its number, as the inspector stores it.</summary>
    protected static void SetEnum(object target, string field, int value)
    {
        var f = target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        f.SetValue(target, Enum.ToObject(f.FieldType, value));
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

    protected static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

    /// <summary>
    /// TimeManager's clock taken from a server on this machine (its Date header), so that the
    /// game's time then runs with the frames.
    /// </summary>
    protected void ServerClock()
    {
        for (int port = 18000 + new System.Random().Next(2000); ; port++)
        {
            try
            {
                _server = new HttpListener();
                _server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                _server.Start();
                Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "http://127.0.0.1:" + port + "/");
                break;
            }
            catch (HttpListenerException) { _server.Close(); }
        }
        var server = _server;
        Task.Run(async () =>
        {
            while (server.IsListening)
            {
                var ctx = await server.GetContextAsync();
                ctx.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
                ctx.Response.Close();
            }
        });
        Singleton<TimeManager>.Instance.Init(false);
        Frames(2);
    }
}
