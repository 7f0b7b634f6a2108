/*
 * Drives the tower awakening window through its buttons and checks the cost, the material count,
 * the attack gain and the labels it shows. The constructor registers the open and confirm buttons
 * and the window with the label paths it fills. Each fact then places a tower, stocks material
 * item 4, and clicks open then yes.
 */
using UnityEngine;
using Xunit;

public class AwakenTests : UnitWindowsPlay
{
    private readonly GameObject _open;
    private readonly GameObject _yes;

    public AwakenTests()
    {
        _open = Button<TowerInfoBtn>("Awaken", "_state");
        _yes = Button<AwakenWindowBtn>("Yes");
        Window<AwakenWindow>("AwakenWindow", null, "Content/Label - Class/Detail/Label - Current", "Content/Label - Class/Detail/Label - Next",
            "Content/Label - Atk/Detail/Label - Current", "Content/Label - Atk/Detail/Label - Next", "Content/Label - Cost/Detail/Label", "Content/Label - Cost/Detail/Sprite");
        Field();
    }

    /// <summary>
    /// Reads a label under the window's Content node, so the paths passed in start below Content.
    /// </summary>
    private static string Shown(string path) { return Text(Ui.ExportUI("AwakenWindow"), "Content/" + path); }

    [Fact]
    public void AwakeningCostsThreeHundredPlusFiftyALevelAndAddsFortyPercentAttack()
    {
        // Cost rises by 50 a level: 300 at level 0 and 350 at level 1, so material 4 goes 1000 →
        // 700 → 350. The attack figures fit a base of 100 with 40% added per level, giving 140 and
        // then 180.
        var tower = PlaceAndSelect();
        Materials.AddItem(4, 1000, false);

        Click(_open);
        Assert.Equal("300", Shown("Label - Cost/Detail/Label"));
        Click(_yes);
        Assert.Equal(1, tower.Ability.AwakenCnt);
        Assert.Equal(700, Count(4));
        Assert.Equal(140d, tower.Ability.FixedAtkDmg, 6);

        Click(_open);
        Assert.Equal("350", Shown("Label - Cost/Detail/Label"));
        Assert.Equal("40%", Shown("Label - Atk/Detail/Label - Current"));
        Assert.Equal("80%", Shown("Label - Atk/Detail/Label - Next"));
        Click(_yes);
        Assert.Equal(2, tower.Ability.AwakenCnt);
        Assert.Equal(350, Count(4));
        Assert.Equal(180d, tower.Ability.FixedAtkDmg, 6);
        // The tower info label now shows the level as +2.
        Assert.Equal("+2 각성", Text(Ui.ExportUI("TowerInfo"), "MainInfo/Top/Elements Icon/Label - Awaken"));
        Assert.False(Ui.ExportUI("AwakenWindow").activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TooFewMaterialsRefuseAndLevelFiveIsTheCap()
    {
        // At level 4 the cost is 300 + 4 × 50 = 500, so 400 materials fall short and neither the
        // level nor the count changes.
        var tower = PlaceAndSelect("NormalTower", 4);
        Materials.AddItem(4, 400, false);

        Click(_open);
        Assert.Equal("500", Shown("Label - Cost/Detail/Label"));
        Click(_yes);
        Assert.Contains("재료가 부족합니다.", Notices());
        Assert.Equal(4, tower.Ability.AwakenCnt);
        Assert.Equal(400, Count(4));

        // Topping up to exactly 500 lets the last awakening through. Spending the whole stack
        // removes the item entry, so FindItem returns null rather than a zero count. Level 5 gives
        // 300 attack, which is 100 plus 5 × 40%.
        Materials.AddItem(4, 100, false);
        Click(_open);
        Click(_yes);
        Assert.Equal(5, tower.Ability.AwakenCnt);
        Assert.Null(Materials.FindItem(4));
        Assert.Equal(300d, tower.Ability.FixedAtkDmg, 6);
        Assert.Equal("각성 MAX", Text(Ui.ExportUI("TowerInfo"), "MainInfo/Top/Elements Icon/Label - Awaken"));

        // At level 5, opening the window posts a notice instead of showing it.
        Click(_open);
        Assert.Contains("각성 레벨이 최대치 입니다.", Notices());
        Assert.False(Ui.ExportUI("AwakenWindow").activeSelf);
    }
}
