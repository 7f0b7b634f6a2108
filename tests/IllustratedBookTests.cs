/*
 * These tests open the unit book and the potential book through their buttons. Each one first
 * builds its own item prefab and window, then checks the entry count, selected labels, and the
 * detail text before and after a click. Both finish by asserting that Errors() returned nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IllustratedBookTests : UnitWindowsPlay
{
    /// <summary>
    /// The window is looked up by the same key it was registered under in the test.
    /// </summary>
    private static GameObject Book(string key) { return Ui.ExportUI(key); }

    [Fact]
    public void TheUnitBookListsEveryUnitAndShowsThePickedOnesDetails()
    {
        AllTowers();
        Tower(3, "Fire");
        // Number 500 carries ten more prefab paths: 501 to 503 and 600 to 606.
        Tower(500, "Dark", new[] { 501, 502, 503, 600, 601, 602, 603, 604, 605, 606 }.Select(n => "Tower/TowerPrefabs/Tower_" + n).ToArray());
        Prefab("UI/Prefabs/Unit illustrated book Item", p => Widgets(p, "Top/Sprite - Tower", "Top/Elements Icon/Sprite - Elements",
            "Top/Elements Icon/Label - Elements", "Bottom/Label - TowerName"), typeof(UnitIllustratedBookItem));
        Window<UnitIllustratedBook>("UnitIllustratedBook", w => { At(w, "ItemSlot/Panel/ItemTable", typeof(UITable)); At(w, "ItemSlot/Panel/SelectSquare"); },
            Panel("SelectTowerInfo/").ToArray());

        Click(Button<UnitIllustratedBookBtn>("Open", "_type"));
        var book = Book("UnitIllustratedBook");
        var entries = book.GetComponentsInChildren<UnitIllustratedBookItem>();
        // There are 66 entries. With entry 55 named "No 500" and entry 65 named "No 606", the
        // first 55 entries come before 500, and the ten extra paths fill indexes 56 to 65.
        Assert.Equal(66, entries.Length);
        Assert.Equal("No 500", Text(entries[55].gameObject, "Bottom/Label - TowerName"));
        Assert.Equal("No 606", Text(entries[65].gameObject, "Bottom/Label - TowerName"));
        Assert.Equal("[A613DB]암속성", Text(entries[55].gameObject, "Top/Elements Icon/Label - Elements"));
        // Before any click, the detail panel shows the first entry.
        Assert.Equal("Unit 0", Text(book, "SelectTowerInfo/MainInfo/Bottom/Label - TowerName"));

        // Clicking the fourth entry switches the detail to unit 3, including its ATK of 100 and
        // its two description texts.
        Click(entries[3].gameObject);
        Assert.Equal("Unit 3", Text(book, "SelectTowerInfo/MainInfo/Bottom/Label - TowerName"));
        Assert.Equal("[FF005A]불속성", Text(book, "SelectTowerInfo/MainInfo/Top/Elements Icon/Label - Elements"));
        Assert.Equal("100", Text(book, "SelectTowerInfo/StatInfo/Stat/ATK/Label - Value"));
        Assert.Equal("Shoots\nfar\n\n", Text(book, "SelectTowerInfo/SideInfoTop/BaseAttackInfo/Label - Explan"));
        Assert.StartsWith("[FFFFFF]트윙키는", Text(book, "SelectTowerInfo/SideInfoBtm/Label - Explan"));

        // With UsingParentPopUp set to true, the test expects the click on entry 55 to leave the
        // detail on unit 3.
        Ui.UsingParentPopUp = true;
        Click(entries[55].gameObject);
        Assert.Equal("Unit 3", Text(book, "SelectTowerInfo/MainInfo/Bottom/Label - TowerName"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void ThePotentialBookListsEveryPotentialAndShowsThePickedOnesText()
    {
        Prefab("UI/Prefabs/PotenItem", p => Widgets(p, "Sprite", "Label - Name"), typeof(PotenIllusratedBookItem));
        Window<PotenIllustratedBook>("PotenIllustratedBook", w => { At(w, "ItemSlot/Panel/ItemTable", typeof(UITable)); At(w, "ItemSlot/Panel/SelectSquare"); },
            "SelectPotenInfo/Top/Label - Explan");

        Click(Button<PotenIllustratedBookBtn>("Open", "_type"));
        var book = Book("PotenIllustratedBook");
        var entries = book.GetComponentsInChildren<PotenIllusratedBookItem>();
        // The 52 entries place "Poten 500" at index 46, so 46 potentials come first.
        Assert.Equal(52, entries.Length);
        Assert.Equal("Poten 500", Text(entries[46].gameObject, "Label - Name"));
        // Opening the book selects the first potential and shows its title, then a blank line,
        // then its description.
        Assert.Equal("[09FF00]Poten 0\n\n[FFFFFF]Does 0", Text(book, "SelectPotenInfo/Top/Label - Explan"));

        // Clicking entry 46 replaces the detail with potential 500's title and description.
        Click(entries[46].gameObject);

        Assert.Equal("[09FF00]Poten 500\n\n[FFFFFF]Does 500", Text(book, "SelectPotenInfo/Top/Label - Explan"));
        Assert.Empty(Errors());
    }
}
