// The Unity player's part: it builds the scenes' objects that the game's code finds by name, with
// the game's own components on them, sends the title button its click, runs frames and quits.
// It holds no prefab, scene content or game data: a missing asset loads as a blank placeholder and
// an exception in the game's code is logged, as Unity logs it, and the frames go on.
using System;
using System.Collections.Generic;
using System.Reflection;
using BitBenderGames;
using UnityEngine;

public static class Program
{
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public static int Main()
    {
        // The version check and the server time go to this address in place of the internet;
        // nothing listens there, so they fail as they would offline.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WWW_SERVER")))
            Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", "http://127.0.0.1:9/");
        EngineLoop.Scenes["MainScene"] = BuildMainScene;

        Console.WriteLine("-- title scene");
        Obj("UI Root/FailedWindow");
        Obj("UI Root/UpdateWindow");
        Obj("UI Root/GameStartBtn/Label - Start", typeof(UILabel));
        var button = Obj("UI Root/GameStartBtn", typeof(GameStartBtn));
        FieldInfo started = typeof(GameStartBtn).GetField("start", BindingFlags.Instance | BindingFlags.NonPublic);
        EngineLoop.Frame();
        for (int i = 0; i < 300 && !(bool)started.GetValue(button.GetComponent<GameStartBtn>()); i++) EngineLoop.Frame();
        Console.WriteLine("-- title button clicked");
        button.SendMessage("OnClick");
        EngineLoop.Frames(31);
        EngineLoop.Quit();
        Console.WriteLine("-- quit after " + EngineLoop.FrameCount + " frames; " + EngineLoop.Log.Count + " lines logged");
        return 0;
    }

    static void BuildMainScene()
    {
        Console.WriteLine("-- " + EngineLoop.LoadedScene);
        made.Clear();
        Obj("Main Camera/Effect Camera", typeof(Camera));
        Obj("Main Camera", typeof(Camera), typeof(MobileTouchCamera)).tag = "MainCamera";
        Obj("UI Root/UI Camera", typeof(Camera));
        Obj("UI Root/1. InGameEffect - Panel", typeof(UIPanel));
        Obj("UI Root/2. BG - Panel/Top UI/Right");
        Obj("UI Root/3. PopUp - Panel", typeof(UIPanel));
        Obj("UI Root/4. PopUp - Panel2", typeof(UIPanel));
        Obj("UI Root/5. EndPanel", typeof(UIPanel));
        Obj("UI Root/6. Panel - Tutorial", typeof(UIPanel));
        Obj("UI Root/7. Panel - Dialogue/Sprite - Point", typeof(UISprite));
        Obj("UI Root/7. Panel - Dialogue/Sprite - BG", typeof(UISprite));
        Obj("UI Root/7. Panel - Dialogue/TutorialCol");
        Obj("UI Root/7. Panel - Dialogue", typeof(UIPanel));
        Obj("UI Root/2. BG - Panel", typeof(UIPanel));
        Obj("UI Root/2. BG - Panel/Unit Inventory Button/NewCnt");
        Obj("UI Root/2. BG - Panel/SystemText", typeof(SystemText));
        Obj("UI Root/2. BG - Panel/MyGold/Sprite - BG", typeof(UISprite));
        Obj("UI Root/2. BG - Panel/MyGold/Sprite - Icon", typeof(UISprite));
        Obj("UI Root/2. BG - Panel/MyGold/Label - Gold", typeof(UILabel));
        Obj("UI Root/2. BG - Panel/MyGold/Label - AmountValue", typeof(UILabel));
        Obj("UI Root/2. BG - Panel/MyGold", typeof(CurrentGoldUI));
        Obj("UI Root/2. BG - Panel/MyHP/Sprite - HP", typeof(UISprite));
        Obj("UI Root/2. BG - Panel/MyHP/Label - Value", typeof(UILabel));
        Obj("UI Root/2. BG - Panel/MyHP", typeof(PlayerHp));
        Obj("UI Root/2. BG - Panel/TowerSettingButton/Label - Cnt", typeof(UILabel));
        Obj("UI Root/2. BG - Panel/TowerSettingButton", typeof(TowerSettingButton));
        Obj("BaseManager", typeof(BaseManager));
    }

    /// <summary>The object at a path of names, made where missing, with components added in order.</summary>
    static GameObject Obj(string path, params Type[] components)
    {
        if (!made.TryGetValue(path, out var go))
        {
            int cut = path.LastIndexOf('/');
            go = new GameObject(path.Substring(cut + 1));
            if (cut > 0) go.transform.parent = Obj(path.Substring(0, cut)).transform;
            made[path] = go;
        }
        foreach (var t in components) go.AddComponent(t);
        return go;
    }
}
