using BitBenderGames;
using UnityEngine;
using Xunit;

public class PopUpLayerTests : Play
{
    private readonly UIManager _ui;
    private readonly MobileTouchCamera _touch;

    public PopUpLayerTests()
    {
        var camera = Make("Main Camera", null, typeof(Camera), typeof(MobileTouchCamera));
        camera.tag = "MainCamera";
        _touch = camera.GetComponent<MobileTouchCamera>();
        _ui = Singleton<UIManager>.Instance;
        foreach (var key in new[] { "Fade", "Fade2", "Fade3", "StoreWindow", "QuestWindow", "SellWindow", "EnchantSuccess" })
        {
            var go = Make(key);
            go.SetActive(false);
            _ui.AddUI(go, key);
        }
    }

    private bool Shown(string key) { return _ui.ExportUI(key).activeSelf; }

    [Fact]
    public void MainLayerOpensOneWindowAtATimeAndFreezesTheCamera()
    {
        _ui.ActivePopUp("StoreWindow");
        _ui.ActivePopUp("QuestWindow");

        Assert.True(Shown("StoreWindow") && Shown("Fade"));
        Assert.False(Shown("QuestWindow"));
        Assert.False(_touch.enabled);

        _ui.DeActivePopUp("StoreWindow");
        Assert.False(Shown("StoreWindow") || Shown("Fade"));
        Assert.True(_touch.enabled);
        _ui.ActivePopUp("QuestWindow");
        Assert.True(Shown("QuestWindow"));
    }

    [Fact]
    public void ParentAndEndLayersSwapTheirFades()
    {
        _ui.ActivePopUp("StoreWindow");
        _ui.ActiveParentPopUp("SellWindow");
        Assert.True(Shown("Fade2") && Shown("SellWindow"));
        Assert.False(Shown("Fade"));

        _ui.ActiveEndPopUp("EnchantSuccess");
        _ui.ActiveEndPopUp("QuestWindow");
        Assert.True(Shown("Fade3") && Shown("EnchantSuccess"));
        Assert.False(Shown("Fade2") || Shown("QuestWindow"));

        _ui.DeActiveEndPopUp("EnchantSuccess");
        Assert.True(Shown("Fade2"));
        Assert.False(Shown("Fade3") || Shown("EnchantSuccess"));

        _ui.DeActiveParentPopUp("SellWindow", true);
        Assert.False(Shown("Fade") || Shown("Fade2") || Shown("SellWindow"));
        Assert.False(_ui.UsingParentPopUp);
    }
}
