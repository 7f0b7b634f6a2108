/*
 * Plays the part of a running player so that BaseManager can start MainScene in a test. PutPrefabs
 * places the Resources prefabs, and BuildScene lays out the named root objects. StartGame runs
 * both before adding BaseManager and stepping one frame. Node and Nodes create hierarchies on
 * demand, and SceneObject keeps an object inactive until its children exist. The constructor
 * points WWW at an address with no listener and clears TimeManager.IsReady. Restart clears it
 * again before starting the next run.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using BitBenderGames;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part for MainScene: the scene's root objects that the managers find by
/// name, and the prefabs that UIManager, TowerManager, QuestWindow and the inventories load from
/// Resources, each with the children its Awake looks up. StartGame() adds BaseManager and runs a frame.
/// </summary>
public abstract class MainSceneSetup : Play
{
    /// <summary>No port listens here: WWW gets a refused connection and never leaves the machine.</summary>
    protected const string NoServer = "http://127.0.0.1:9";

    protected MainSceneSetup()
    {
        // Every WWW request in the run goes to the no-listener address in NoServer.
        Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", NoServer);
        // IsReady is static, so it is set through reflection with a null target.
        typeof(TimeManager).GetProperty("IsReady").SetValue(null, false);
    }

    /// <summary>
    /// The body is written as UTF-8 bytes to the response stream of the given context.
    /// </summary>
    protected static void Answer(HttpListenerContext context, string body)
    {
        var bytes = System.Text.Encoding.UTF8.GetBytes(body);
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    protected static UIManager UI { get { return Singleton<UIManager>.Instance; } }
    protected static PlayerData Data { get { return Singleton<PlayerData>.Instance; } }

    /// <summary>The path's nodes made where missing; every node carries a label, a sprite and a table, as NGUI nodes do.</summary>
    protected static GameObject Node(GameObject root, string path, params Type[] components)
    {
        GameObject at = root;
        // Each segment is searched for among the current node's direct children. So Node(r, "A/B")
        // followed by Node(r, "A/C") produces one A holding both B and C.
        foreach (var part in path.Split('/'))
        {
            Transform child = at.transform.Find(part);
            // Only missing nodes are created, and they get the three default components; existing
            // nodes are reused as they are.
            at = child != null ? child.gameObject : Make(part, at, typeof(UILabel), typeof(UISprite), typeof(UITable));
        }
        foreach (var t in components) at.AddComponent(t);
        return at;
    }

    protected static GameObject Nodes(GameObject root, params string[] paths)
    {
        foreach (var p in paths) Node(root, p);
        return root;
    }

    /// <summary>A scene object built inactive, configured, then woken.</summary>
    protected static GameObject SceneObject(string name, GameObject parent, Action<GameObject> build)
    {
        var go = Make(name, parent);
        go.SetActive(false);
        build(go);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// There are 32 sounds, and PutSounds turns each one into a Sound/&lt;name&gt; prefab.
    /// </summary>
    private static readonly string[] Sounds =
    {
        "SummonUnit", "WindAttack", "DropIce", "Earthquake", "LeafAttack", "ShadowAttack", "DropFire", "DropLightning",
        "ChainLightning", "ShadowLoop", "FireLoop", "WindLoop", "HolyAttack", "HitSound", "ArrowSound", "HeartSound",
        "SuriSound", "BackIdle", "BackWar", "ClickSound1", "WinSound", "DefeatSound", "ItemPerchase", "ErrorSound",
        "OpenWindow", "CoinSound1", "AbilityUp", "UpgradeUnit", "EnchantSuc", "QuickTrans", "ClickBack", "ClickSound"
    };

    protected static void PutSounds()
    {
        foreach (var s in Sounds) Prefab("Sound/" + s, typeof(AudioSource), typeof(SoundEffect));
    }

    /// <summary>
    /// These ten paths are used unchanged for the inventory item and under "MainInfo/" for the info
    /// panel.
    /// </summary>
    private static readonly string[] UnitPaths =
    {
        "Top/Sprite - Tower", "Top/Sprite - Tear", "Top/Elements Icon/Sprite - Elements", "Top/Elements Icon/Label - Elements",
        "Top/Elements Icon/Label - Race", "Top/Elements Icon/Label - Awaken", "Bottom/Label - TowerClass", "Bottom/Label - TowerName",
        "Bottom/Enchant/Label - EnchantCnt", "Bottom/Enchant/Sprite - MaxEnc"
    };

    /// <summary>The selected unit's panel, as both the unit inventory and TowerInfo hold it.</summary>
    private static readonly string[] InfoPaths = UnitPaths.Select(p => "MainInfo/" + p).Concat(new[]
    {
        "StatInfo/Stat/ATK/Label - Value", "StatInfo/Stat/ATK Speed/Label - Value", "StatInfo/Stat/Range/Label - Value",
        "StatInfo/Stat/Critical/Label - Value", "StatInfo/Stat/Critical Damage/Label - Value",
        "SideInfoTop/BaseAttackInfo/Label - Explan", "SideInfoBtm/SpePoten/Sprite - PotenSelect", "SideInfoBtm/SpePoten/Label - Explan",
        "SideInfoBtm/SpePoten/Slot_1/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_2/Sprite - Icon",
        "SideInfoBtm/SpePoten/Slot_3/Sprite - Icon", "SideInfoBtm/SpePoten/Slot_4/Sprite - Icon"
    }).ToArray();

    /// <summary>The prefabs MainScene's start loads; those that only need to exist load as blank placeholders.</summary>
    protected static void PutPrefabs()
    {
        PutSounds();
        Prefab("Tower/TowerPlace", r => Make("SelectSquare", r), typeof(TowerPlace));
        // Tower prefabs are made for 0 to 30 only, 31 in all.
        for (int i = 0; i < 31; i++)
        {
            // A for loop shares one variable across all iterations. The copy gives each callback
            // its own number even if the callback runs after the loop has moved on.
            int n = i;
            Prefab("Tower/TowerPrefabs/Tower_" + n, r =>
            {
                var tower = r.AddComponent<NormalTower>();
                Set(tower, "_towerNumber", n);
                Set(tower, "_towerName", "Unit" + n);
            }, typeof(Animator), typeof(AbilityStat));
        }
        for (int i = 0; i < 46; i++)
        {
            int n = i;
            Prefab("Poten/Poten_" + n, r =>
            {
                var poten = r.AddComponent<StatPoten>();
                Set(poten, "_serialNumber", n);
                Set(poten, "_titleStr", "Poten" + n);
            });
        }
        Prefab("MaterialItem/RuneItem", typeof(RuneItem));
        Prefab("Particle/Prefabs/AwakenEff", typeof(BuffEffect));
        Prefab("Particle/Prefabs/AwakenEffectFull", typeof(BuffEffect));
        // Ten material items are made, serials 0 to 9, and only the serial is set.
        for (int i = 0; i < 10; i++)
        {
            int n = i;
            Prefab("MaterialItem/MaterialItem" + n, r => Set(r.AddComponent<MaterialItem>(), "_serialNumber", n));
        }
        Prefab("UI/Prefabs/UnitInvenItem", r => Nodes(r, UnitPaths), typeof(UnitInventoryItem));
        Prefab("UI/Prefabs/Material Inventory Item", r => Nodes(r, "Sprite - Item", "Label - Cnt"), typeof(ToolTipObject), typeof(MaterialInventoryItem));
        Prefab("UI/Prefabs/QuestItem", r => Nodes(r, "Main/Label - Explan", "Main/ComplateBar/Label - Cnt", "Main/ComplateBar/Sprite - Bar", "Main/Label"), typeof(QuestItem));
        // The window gets three nodes of its own plus the 22 info paths under "SelectTowerInfo/".
        Prefab("UI/Prefabs/Unit Inventory", r => Nodes(r, new[] { "ItemSlot/Panel/ItemTable", "ItemSlot/Panel/SelectSquare", "Label - BoxCnt" }
            .Concat(InfoPaths.Select(p => "SelectTowerInfo/" + p)).ToArray()), typeof(UnitInventory));
        Prefab("UI/Prefabs/Material Inventory Window", r => Nodes(r, "ItemSlot/Panel/ItemParent", "ItemSlot/Panel/ItemSelect", "ItemExplan/Label - Explan"), typeof(MaterialInventoryWindow));
        Prefab("UI/Prefabs/QuestWindow", r =>
        {
            Nodes(r, "Side/Reward/Btn/Label - Empty", "Side/Reward/ItemSlot/Slot1/Sprite - Item", "Side/Reward/ItemSlot/Slot1/Label - Cnt",
                "Side/Reward/ItemSlot/Slot2/Sprite - Item", "Side/Reward/ItemSlot/Slot2/Label - Cnt",
                "1. Panel - Main/ItemTable", "2. Panel - DayDay/ItemTable", "SelectSquare", "TopSlot/MainQuestBtn/Label", "TopSlot/DayQuestBtn/Label");
            Node(r, "Side/Reward/ItemSlot/Slot1", typeof(ToolTipObject));
            Node(r, "Side/Reward/ItemSlot/Slot2", typeof(ToolTipObject));
            Set(Node(r, "TopSlot/MainQuestBtn", typeof(QuestBtn)).GetComponent<QuestBtn>(), "_type", "Main");
            Set(Node(r, "TopSlot/DayQuestBtn", typeof(QuestBtn)).GetComponent<QuestBtn>(), "_type", "DayDay");
        }, typeof(QuestWindow));
        Prefab("UI/Prefabs/StatusWindow", r =>
        {
            Nodes(r, "BtnGroup/AttackBtn/Label", "BtnGroup/EtcBtn/Label", "Stat/ATK/Label - Value", "Stat/ATK Speed/Label - Value",
                "Stat/Range/Label - Value", "Stat/Critical/Label - Value", "Stat/Critical Damage/Label - Value",
                "EtcStat/PlusGold/Label - Value", "EtcStat/PlusHp/Label - Value", "EtcStat/PlusRepeatCnt/Label - Value",
                "EtcStat/PlusInventoryCnt/Label - Value", "EtcStat/ATK/Label - Value", "EtcStat/Critical Damage/Label - Value");
            foreach (var e in new[] { "Fire", "Water", "Leaf", "Light", "Dark", "Non" }) Node(r, "Stat/Element/" + e + " Element/Label - Value");
            Set(Node(r, "BtnGroup/AttackBtn", typeof(StatusBtn)).GetComponent<StatusBtn>(), "_state", "Atk");
            Set(Node(r, "BtnGroup/EtcBtn", typeof(StatusBtn)).GetComponent<StatusBtn>(), "_state", "Etc");
            // Each status item gets its two children first, and then StatusItem on the item node
            // itself.
            for (int i = 0; i < 11; i++) Nodes(Node(r, "Panel/ItemTable/StatusItem" + i), "Main/Label - Explan", "Main/Btn/Label - Cost").AddComponent<StatusItem>();
            for (int i = 0; i < 6; i++) Nodes(Node(r, "Panel2/ItemTable/StatusItem" + i), "Main/Label - Explan", "Main/Btn/Label - Cost").AddComponent<StatusItem>();
        }, typeof(StatusWindow));
        Prefab("UI/Prefabs/StoreWindow", r =>
        {
            Nodes(r, "1. Panel - Stone", "2. Panel - Unit/ItemTable/StoreItem4/BuyBtn/Label - Cnt", "3. Panel - Ad/ItemTable/StoreItem0/BuyBtn/Label");
            Set(Node(r, "3. Panel - Ad/ItemTable/StoreItem0", typeof(AdStoreItem)).GetComponent<AdStoreItem>(), "_type", "Gem");
            // Each pair is split on the colon. The left part names the button under Main/BtnGroup,
            // and the right part is its "_type". For example, "AdBtn:Ad" gives a button AdBtn with
            // type "Ad".
            foreach (var b in new[] { "GemBtn:GemStore", "UnitBtn:UnitStore", "AdBtn:Ad" })
                Set(Nodes(Node(r, "Main/BtnGroup/" + b.Split(':')[0], typeof(StoreWindowBtn)), "Label").GetComponent<StoreWindowBtn>(), "_type", b.Split(':')[1]);
        }, typeof(StoreWindow));
        Prefab("UI/Prefabs/RewardWindow", r =>
        {
            Nodes(r, "Reward/Panel/ItemTable", "Base/BtnGroup/admultibtn/Label", "Stage/Label - ClearDungeon", "Stage/Label - ClearMon");
            for (int i = 0; i < 10; i++) Nodes(Node(r, "Dps/Panel/ItemTable/Item" + i), "Char/Sprite - Sprite", "Char/Label", "Label - Dmg").AddComponent<ResultDmgItem>();
            Set(Node(r, "Base/BtnGroup/admultibtn", typeof(RewardWindowBtn)).GetComponent<RewardWindowBtn>(), "_type", "rewardmulti");
        }, typeof(RewardWindow));
        Prefab("UI/Prefabs/Option Window", r =>
        {
            // GameOption is added inside the callback, so the fields set below are assigned on
            // that same instance.
            var option = r.AddComponent<GameOption>();
            Set(option, "_type", "MAIN");
            Set(option, "_baseSoundObj", Switch(Make("BaseSound", r), typeof(OnOffButton), "BG"));
            Set(option, "_effectSoundObj", Switch(Make("EffectSound", r), typeof(OnOffButton), "EFF"));
            Set(option, "_eff", Switch(Make("Effect", r), typeof(EffectOnOff), null));
            var scroll = Make("TouchScroll", r);
            var bar = scroll.AddComponent<OptionScrollBar>();
            Set(bar, "_distValue", 100f);
            Set(bar, "_btn", Make("Knob", scroll));
            Set(bar, "_valueLabel", Make("Label - Value", scroll, typeof(UILabel)).GetComponent<UILabel>());
            Set(option, "_touchScroll", scroll);
            // The close button is a second GameOption on a child named "Close", with "_type" set
            // to "WBTN".
            Set(Make("Close", r, typeof(GameOption)).GetComponent<GameOption>(), "_type", "WBTN");
        });
        Prefab("UI/Prefabs/GameExitWindow", r =>
        {
            Set(r.AddComponent<ExitWindow>(), "_type", "MAIN");
            Set(Make("Yes", r, typeof(ExitWindow)).GetComponent<ExitWindow>(), "_type", "YBTN");
            Set(Make("No", r, typeof(ExitWindow)).GetComponent<ExitWindow>(), "_type", "NBTN");
        });
        Prefab("UI/Prefabs/Dialogue2", r => Nodes(r, "Label - Explan", "LeftUI/Sprite - Char", "LeftUI/Label", "Sprite - UpArr",
            "Sprite - RightArr", "Sprite - LeftArr", "Sprite - DownArr", "Label - Click"), typeof(DialogueUI));
    }

    /// <summary>
    /// The component is added to go and the object itself is returned, so the caller stores go in
    /// the option field. The "_type" field is set only when kind is not null, which is why the
    /// effect switch keeps its default.
    /// </summary>
    private static GameObject Switch(GameObject go, Type type, string kind)
    {
        var c = go.AddComponent(type);
        if (kind != null) Set(c, "_type", kind);
        Set(c, "_switch", Make("Switch", go));
        Set(c, "_label", Make("Label", go, typeof(UILabel)));
        return go;
    }

    /// <summary>MainScene's root objects: the cameras, UI Root with its panels, and the HUD objects found by name.</summary>
    protected static void BuildScene()
    {
        var camera = Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera));
        camera.tag = "MainCamera";
        // The effect camera is a child of the main camera and has no components added here.
        Make("Effect Camera", camera);
        var root = Make("UI Root");
        Make("UI Camera", root, typeof(Camera));
        Nodes(Make("2. BG - Panel", root), "Top UI/Right");
        // These four panels are plain children of UI Root.
        foreach (var p in new[] { "1. InGameEffect - Panel", "3. PopUp - Panel", "4. PopUp - Panel2", "5. EndPanel" }) Make(p, root);
        Make("6. Panel - Tutorial", root, typeof(UIPanel));
        var dialogue = Nodes(Make("7. Panel - Dialogue", root), "Sprite - BG", "TutorialCol");
        // The tutorial point is the only scene object given a BoxCollider, alongside
        // TutorialClick.
        Node(dialogue, "Sprite - Point", typeof(BoxCollider), typeof(TutorialClick));
        SceneObject("SystemText", root, go =>
        {
            // The prefab path here is "UI/SystemTextLabel". That differs from the field scene's
            // "UI/Prefabs/Label - System".
            var label = Prefab("UI/SystemTextLabel", typeof(UILabel), typeof(SystemTextLabel));
            Set(go.AddComponent<SystemText>(), "_textobj", label);
        });
        // SceneObject keeps each HUD object inactive while its callback runs. The component added
        // last therefore still wakes after its children exist.
        SceneObject("MyGold", root, go => { Nodes(go, "Icon", "Back", "Label - Value", "Label - AmountValue"); go.AddComponent<CurrentGoldUI>(); });
        SceneObject("MyGem", root, go => { Nodes(go, "Icon", "Back", "Label - Value"); go.AddComponent<CurrentGemUI>(); });
        SceneObject("MyHP", root, go => { Nodes(go, "Sprite - HP", "Label - Value"); go.AddComponent<PlayerHp>(); });
        Make("TowerSettingButton", root);
        Nodes(Make("Unit Inventory Button", root), "NewCnt/Label");
        SceneObject("WaveBoard", root, go => { Nodes(go, "Stage/Label - StageCnt", "Label - RepeatCnt", "Difficult/Label - Mode"); go.AddComponent<WaveBoard>(); });
        SceneObject("TowerInfo", root, go =>
        {
            // TowerInfo gets the 22 info paths plus two bottom buttons, then TweenPosition and
            // TowerInfo.
            Nodes(go, InfoPaths.Concat(new[] { "BottomBtn/ItemSlotBtn", "BottomBtn/UpgradeBtn" }).ToArray());
            go.AddComponent<TweenPosition>();
            go.AddComponent<TowerInfo>();
        });
    }

    /// <summary>The player opening MainScene: scene, prefabs, BaseManager, first frame.</summary>
    protected static void StartGame()
    {
        // BaseManager is created only after the prefabs and root objects are in place.
        PutPrefabs();
        BuildScene();
        Make("BaseManager", null, typeof(BaseManager));
        Frames(1);
        // GameExitWindow is saved inactive in the project: no code of the game hides it.
        UI.ExportUI("GameExitWindow").SetActive(false);
    }

    /// <summary>The player quitting (OnApplicationQuit saves), then a new run of the game.</summary>
    protected static void QuitAndRestart()
    {
        // The prefs are saved between quit and restart, so the new run reads what the quit left.
        EngineLoop.Quit();
        PlayerPrefs.Save();
        Restart();
    }

    /// <summary>A new run: prefs read from the file, no objects, statics as a new process has them.</summary>
    protected static void Restart()
    {
        EngineLoop.Restart();
        // EngineLoop.Restart is followed by setting IsReady to false again, as the constructor
        // does, so the restarted game starts with it cleared.
        typeof(TimeManager).GetProperty("IsReady").SetValue(null, false);
        StartGame();
    }
}
