using System.Linq;
using UnityEngine;
using Xunit;

public class OptionAndExitTests : MainSceneSetup
{
    private static GameObject Window(string key, string child = null)
    {
        var go = UI.ExportUI(key);
        return child == null ? go : go.transform.Find(child).gameObject;
    }

    private static string Text(string child) { return Window("Option Window", child).GetComponent<UILabel>().text; }

    /// <summary>NGUI's press message with its argument.</summary>
    private static void Press(GameObject go, bool down)
    {
        foreach (var b in go.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == go))
            b.GetType().GetMethod("OnPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(b, new object[] { down });
    }

    private static void DragKnobTo(float x)
    {
        var scroll = Window("Option Window", "TouchScroll");
        Press(scroll, true);
        Input.mousePosition = new Vector3(x, 0, 0);
        Frames(1);
        Press(scroll, false);
    }

    private static void Escape()
    {
        EngineLoop.PressKey(KeyCode.Escape);
        Frames(1);
    }

    [Fact]
    public void EachOptionIsSavedAndAppliedAgainAtTheNextLoad()
    {
        StartGame();
        var button = SceneObject("OptionBtn", null, go => Set(go.AddComponent<GameOption>(), "_type", "BTN"));
        Click(button);
        Assert.True(Window("Option Window").activeSelf);

        Click(Window("Option Window", "BaseSound"));
        Click(Window("Option Window", "EffectSound"));
        Click(Window("Option Window", "Effect"));
        DragKnobTo(60);
        DragKnobTo(1000);
        Assert.Equal("[ 3 ]", Text("TouchScroll/Label - Value"));
        Click(Window("Option Window", "Close"));
        Assert.False(Window("Option Window").activeSelf);

        QuitAndRestart();

        Assert.Equal(new[] { "[B2AAAA]OFF", "[B2AAAA]OFF", "[FFCD00]ON", "[ 3 ]" }, new[] { Text("BaseSound/Label"), Text("EffectSound/Label"), Text("Effect/Label"), Text("TouchScroll/Label - Value") });
        Assert.Equal(60f, Window("Option Window", "TouchScroll/Knob").transform.localPosition.x);
        Assert.Null(Singleton<SoundManager>.Instance.PlaySound("ClickSound"));
        Assert.False(Camera.main.transform.Find("Effect Camera").gameObject.activeSelf);
    }

    [Fact]
    public void EscapeOpensTheExitWindowWhoseNoClosesItAndYesQuits()
    {
        PlayerPrefs.SetInt("_startgame", 1);
        StartGame();
        UI.ActivePopUp("Option Window");
        Escape();
        Assert.False(Window("Option Window").activeSelf);
        Assert.False(Window("GameExitWindow").activeSelf);

        Escape();
        Assert.True(Window("GameExitWindow").activeSelf && Window("Fade").activeSelf);
        Escape();
        Assert.False(Window("GameExitWindow").activeSelf);

        Escape();
        Click(Window("GameExitWindow", "No"));
        Assert.False(Window("GameExitWindow").activeSelf || Window("Fade").activeSelf);
        Assert.True(Camera.main.GetComponent<BitBenderGames.MobileTouchCamera>().enabled);
        Assert.False(EngineLoop.HasQuit);

        Escape();
        Click(Window("GameExitWindow", "Yes"));
        Assert.True(EngineLoop.HasQuit);
        Assert.True(PlayerPrefs.HasKey("_logoutTime"));
    }

    [Fact]
    public void EscapeDuringTheFirstLaunchTutorialOpensNothing()
    {
        StartGame();
        Escape();
        Assert.False(Window("GameExitWindow").activeSelf);
    }
}
