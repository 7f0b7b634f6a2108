/*
 * Drives the unit inventory window through its buttons, in a scene built by UnitWindowsPlay. The
 * tests check the list layout, the selected unit's panel, the box count label and the saved count.
 * The constructor adds the field and tower pool, then makes the open, exit and use-item buttons
 * for each test instance. Each test saves units through PlayerPrefs before its first click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitInventoryTests : UnitWindowsPlay
{
    private readonly GameObject _open, _exit, _use;

    public UnitInventoryTests()
    {
        Field();
        // These buttons keep their enum in "_type" instead of the helper's default "_btnType".
        _open = Button<InventoryBtn>("Open", "_type");
        _exit = Button<InventoryBtn>("Exit", "_type");
        _use = Button<MaterialInventoryWindowBtn>("UseItem", "_type");
    }

    /// <summary>
    /// Paths are relative to the registered UnitInventory object, so every read goes through that
    /// window.
    /// </summary>
    private static string Shown(string path) { return Text(Ui.ExportUI("UnitInventory"), path); }

    [Fact]
    public void OpeningListsTheUnitsSelectsOneAndSortsAfterASale()
    {
        // The sell window is registered here so that ActiveParentPopUp can raise it later in the
        // test.
        var sell = Window<SellBtn>("SellWindow", null);
        Material(2);
        SavedUnits("0_3_NormalTower_0", "0_0_MagicTower_1");

        Click(_open);
        // Items are expected stacked 100 apart from zero: the first at y 0, the second at -100.
        // The first item starts selected.
        Assert.Equal(new[] { 0f, -100f }, Units.ItemList.Select(i => i.transform.localPosition.y));
        Assert.Same(Units.ItemList[0].BaseObj, Units.SelectTower());
        // The second field of "0_3_NormalTower_0" is the enchant, so 3 shows as "+3".
        Assert.Equal("+3", Shown("SelectTowerInfo/MainInfo/Bottom/Enchant/Label - EnchantCnt"));
        // Two saved units against a base room of 10.
        Assert.Equal("BOX ( 2 / 10 )", Shown("Label - BoxCnt"));

        Click(Units.ItemList[1].gameObject);
        Assert.Equal("[ 매직 ]", Shown("SelectTowerInfo/MainInfo/Bottom/Label - TowerClass"));
        // The awaken field of "0_0_MagicTower_1" is 1, so the label shows "+1" followed by a
        // suffix.
        Assert.Equal("+1 각성", Shown("SelectTowerInfo/MainInfo/Top/Elements Icon/Label - Awaken"));

        Ui.ActiveParentPopUp("SellWindow");
        Click(sell.gameObject);
        Frames(2);
        Assert.Single(Units.ItemList);
        // Once the selected second unit is sold, the selection falls back to the only remaining
        // unit. Its NormalTower class label is shown, and the saved count drops from 2 to 1.
        Assert.Same(Units.ItemList[0].BaseObj, Units.SelectTower());
        Assert.Equal("[ 노말 ]", Shown("SelectTowerInfo/MainInfo/Bottom/Label - TowerClass"));
        Assert.Equal("BOX ( 1 / 10 )", Shown("Label - BoxCnt"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnitInventoryCnt"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TenUnitsFillTheBoxAndTheStatusBonusAddsRoom()
    {
        // Ten saved units against the base room of 10 fill the box exactly.
        SavedUnits(Enumerable.Repeat("0_0_NormalTower_0", 10).ToArray());
        // Serial 3 is the only material the base constructor marks usable. Two of them are added.
        Materials.AddItem(3, 2, false);
        Click(_open);
        Assert.Equal("BOX ( 10 / 10 )", Shown("Label - BoxCnt"));
        Click(_exit);

        Click(Ui.ExportUI("MaterialInventoryBtn"));
        Click(Materials.FindItem(3).gameObject);
        Click(_use);
        // With the box full, the use is refused with a notice and both items stay.
        Assert.Contains("유닛 인벤토리가 가득 찼습니다.", Notices());
        Assert.Equal(2, Count(3));

        // One bonus slot raises the room to 11. The first use adds the 11th unit. The second use
        // is expected to add nothing, leaving 11 units and one item.
        Singleton<PlayerData>.Instance.MyPlusInventoryCnt = 1;
        Click(_use);
        Click(_use);
        Assert.Equal(11, Units.ItemList.Count);
        Assert.Equal(1, Count(3));
        Click(Button<MaterialInventoryWindowBtn>("Exit", "_type"));
        Click(_open);
        Assert.Equal("BOX ( 11 / 11 )", Shown("Label - BoxCnt"));
    }

    [Fact]
    public void TheTutorialsInventoryStepSortsTheInventory()
    {
        // The tutorial, dialogue and wave board objects are built before the manager is
        // initialised.
        Make("6. Panel - Tutorial", null, typeof(UIPanel));
        var dialogue = Make("7. Panel - Dialogue");
        At(dialogue, "Sprite - Point", typeof(UISprite), typeof(BoxCollider), typeof(TutorialClick));
        At(dialogue, "Sprite - BG", typeof(UISprite));
        At(dialogue, "TutorialCol");
        Window<DialogueUI>("Dialogue2", null, "Label - Explan", "LeftUI/Sprite - Char", "LeftUI/Label", "Sprite - UpArr", "Sprite - RightArr",
            "Sprite - LeftArr", "Sprite - DownArr", "Label - Click");
        Window<WaveBoard>("WaveBoard", null, "Stage/Label - StageCnt", "Label - RepeatCnt", "Difficult/Label - Mode");
        var tutorial = Singleton<TutorialManager>.Instance;
        tutorial.InitTutorialManager();
        SavedUnits("0_0_NormalTower_0");
        // One saved unit plus one added item, so two items are expected in the list.
        Units.AddItem();
        tutorial.CurrentEp = 1;
        tutorial.TutorialStart(1);

        // Starting episode 1 and clicking its OpenUnitInventory step should open the window with a
        // sorted list, checked after one frame.
        tutorial.Click("OpenUnitInventory");
        Frames(1);

        Assert.True(Ui.ExportUI("UnitInventory").activeSelf);
        Assert.Equal(new[] { 0f, -100f }, Units.ItemList.Select(i => i.transform.localPosition.y));
        Assert.Same(Units.ItemList[0].BaseObj, Units.SelectTower());
    }
}
