/*
 * Tests the title scene's start button. It waits for a version check against a served store page
 * and for sign-in, then either loads the main scene or shows an update window that opens the store
 * page. A missing date server shows a failure window that quits.
 */
using UnityEngine;
using Xunit;

public class TitleScreenTests : MainSceneSetup
{
    private const string Store = "https://play.google.com/store/apps/details?id=com.example.towergame";
    private GameObject _button, _failed, _update;

    /// <summary>The title scene: the two windows the button finds by name, then the button itself.</summary>
    private void OpenTitle()
    {
        _failed = Make("FailedWindow", null, typeof(ConnectFailedWindow));
        _update = Make("UpdateWindow", null, typeof(UpdateURL));
        _button = SceneObject("GameStartBtn", null, go => { Make("Label - Start", go, typeof(UILabel)); go.AddComponent<GameStartBtn>(); });
        // Two frames let the start button finish its checks before the tests read its state.
        Frames(2);
    }

    private string Label { get { return _button.transform.Find("Label - Start").GetComponent<UILabel>().text; } }

    [Theory]
    [InlineData("<div itemprop=\"softwareVersion\"> 2.0  </div></div>", true, "게임 시작!~", true)]
    [InlineData("<html>no version here</html>", false, "게임 시작!", true)]
    [InlineData("<div itemprop=\"softwareVersion\"> 1.9  </div></div>", true, "게임 시작", false)]
    public void StorePageVersionGatesTheStartAndSignInMarksTheLabel(string page, bool signIn, string label, bool starts)
    {
        // The local server answers store-path requests with the test's page and every other
        // request with an empty body.
        Serve(c => Answer(c, c.Request.Url.AbsolutePath.StartsWith("/store") ? page : ""));
        GooglePlayConnection.SucceedForTest(signIn);
        OpenTitle();

        // The label differs by case: with sign-in, without sign-in, and for an outdated version.
        Assert.Equal(label, Label);
        Assert.Equal(!starts, _update.activeSelf);
        // The button is clicked twice, yet only one scene load is expected when the start is
        // allowed.
        Click(_button);
        Click(_button);
        Frames(1);
        Assert.Equal(starts ? "MainScene" : null, EngineLoop.LoadedScene);
        if (starts) return;

        Click(_update);
        Frames(1);
        Assert.Equal(Store, Application.openedURL);
    }

    [Fact]
    public void WithoutTheDateServerTheTitleShowsTheFailureWindowWhichQuits()
    {
        // No server is started, so the date check fails.
        OpenTitle();

        Assert.True(_failed.activeSelf);
        Assert.False(TimeManager.IsReady);
        Click(_failed);
        Assert.True(EngineLoop.HasQuit);
    }
}
