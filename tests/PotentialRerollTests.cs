using System.Linq;
using UnityEngine;
using Xunit;

public class PotentialRerollTests : UnitWindowsPlay
{
    private readonly GameObject _open;
    private readonly GameObject _yes;

    public PotentialRerollTests()
    {
        _open = Button<TowerInfoBtn>("Dice", "_state");
        _yes = Button<DiceWindowBtn>("Yes", "_type");
        Window<DiceWindow>("InfoDiceWindow", null, "Content/Label - Cost/Detail/Label", "Content/Sprite - Poten", "Content/Sprite - Poten/Label");
        Field();
    }

    private static string Shown() { return Text(Ui.ExportUI("InfoDiceWindow"), "Content/Sprite - Poten/Label"); }

    [Fact]
    public void RerollCostsHundredFiftyGemsAndSavesTheNewPotential()
    {
        var tower = PlaceAndSelect("MagicTower", 0, "7_");
        Singleton<PlayerData>.Instance.MyGem = 400;

        Click(_open);
        Assert.Equal("[09FF00]Poten 7\n\n[FFFFFF]Does 7", Shown());
        Click(_yes);
        int first = tower.Ability.GetPotenList()[0].SerialNumber;
        Assert.Equal(250, Singleton<PlayerData>.Instance.MyGem);
        Assert.Equal("[09FF00]Poten " + first + "\n\n[FFFFFF]Does " + first, Shown());
        Assert.Equal(first + "_", PlayerPrefs.GetString("TowerPlace0Poten"));
        Click(_yes);
        int second = tower.Ability.GetPotenList()[0].SerialNumber;

        Assert.Equal("100", PlayerPrefs.GetString("_myGem"));
        Assert.Equal("100", Text(Ui.ExportUI("GemUI"), "Label"));
        Assert.Equal(second + "_", PlayerPrefs.GetString("TowerPlace0Poten"));
        Assert.Single(tower.Ability.GetPotenList());
        Assert.NotEqual(7, first);
        Assert.NotEqual(first, second);
        Assert.Empty(Errors());
    }

    [Fact]
    public void EachRerolledSlotKeepsItsOwnStatBonus()
    {
        foreach (var n in Enumerable.Range(0, 46).Concat(Enumerable.Range(500, 6)))
            Set(((GameObject)Resources.Load("Poten/Poten_" + n)).GetComponent<StatPoten>(), "_titleStr", "Poten");
        var tower = PlaceAndSelect("RareTower", 0, "7_8_");
        Singleton<PlayerData>.Instance.MyGem = 300;
        tower.Ability.UpdateFixedStat();
        double before = tower.Ability.FixedAtkDmg;

        Click(_open);
        Click(_yes);
        Info.SelectPoten(1);
        Click(_yes);

        tower.Ability.UpdateFixedStat();
        Assert.Equal(before, tower.Ability.FixedAtkDmg, 3);
        Assert.Equal(0, Singleton<PlayerData>.Instance.MyGem);
    }

    [Theory]
    [InlineData("MagicTower", 149, "잼이 부족합니다.")]
    [InlineData("NormalTower", 400, "매직타워 이상 가능")]
    public void ARerollIsRefusedWithTooFewGemsOrOnANormalUnit(string towerClass, int gems, string message)
    {
        var tower = PlaceAndSelect(towerClass, 0, "7_");
        Singleton<PlayerData>.Instance.MyGem = gems;

        Click(_open);
        if (Ui.ExportUI("InfoDiceWindow").activeSelf) Click(_yes);

        Assert.Contains(message, Notices());
        Assert.Equal(gems, Singleton<PlayerData>.Instance.MyGem);
        Assert.Equal(7, tower.Ability.GetPotenList()[0].SerialNumber);
    }

    [Fact]
    public void AMagicUnitMissingItsPotentialGetsOneFreeWhenTheWindowOpens()
    {
        var tower = PlaceAndSelect("MagicTower");
        Singleton<PlayerData>.Instance.MyGem = 0;

        Click(_open);

        Assert.Single(tower.Ability.GetPotenList());
        Assert.False(Ui.ExportUI("InfoDiceWindow").activeSelf);
        Assert.Equal(0, Singleton<PlayerData>.Instance.MyGem);
    }
}
