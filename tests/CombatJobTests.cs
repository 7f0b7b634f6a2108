using System.Linq;
using UnityEngine;
using Xunit;

public class CombatJobTests : CombatScene
{
    private static void Tap(Component window, string button) { Click(window.transform.Find(button).gameObject); }

    [Fact]
    public void ChoosingAStageStepsDifficultyAndRepeatsShowsItsDetailsAndChargesTheSpecialCost()
    {
        var w = NormalWindow();
        var go = w.gameObject;
        Click(UI.ExportUI("NormalModeBtn"));
        Assert.True(go.activeSelf);
        Assert.Equal("슬라임", Text(go, "Side/Left/MonsterMainInfo/Label - Name"));
        Assert.Equal("체력 : 1000", Text(go, "Side/Left/MonsterDetailInfo/Label - Hp"));
        Assert.Equal("일반 몬스터 : 100 골드\n보스 몬스터 : 1000 골드", go.transform.Find("Side/Left/DropItemList/Slot1").GetComponent<ToolTipObject>().Text);
        Assert.Equal("3", Text(go, "Side/Left/DropItemList/Slot2/Label - Cnt"));
        Assert.False(go.transform.Find("Side/Left/DropItemList/Slot3").gameObject.activeSelf);
        Assert.Equal("없 음", Text(go, "Side/Right/Cost/Label - Cost"));

        Click(w.FindItem("Normal", 1).gameObject);
        Assert.Equal("슬라임 병사", Text(go, "Side/Left/MonsterMainInfo/Label - Name"));
        Assert.Equal("체력 : 2500", Text(go, "Side/Left/MonsterDetailInfo/Label - Hp"));

        Tap(w, "Btn - RepeatLeft");
        Assert.Equal("5", Text(go, "Side/Right/RepeatCnt/RLBtn/Label - Cnt"));
        Tap(w, "Btn - RepeatRight");
        Tap(w, "Btn - RepeatRight");
        Assert.Equal(2, w.RepeatCnt);

        Tap(w, "Btn - Right");
        Assert.Equal("[FF0000]Hard", Text(go, "Side/Right/Difficulty/RLBtn/Label - Level"));
        Tap(w, "Btn - Left");
        Tap(w, "Btn - Left");
        Assert.Equal("[FFB900]Special", Text(go, "Side/Right/Difficulty/RLBtn/Label - Level"));
        Assert.True(go.transform.Find("Panel - Special").gameObject.activeSelf);
        Assert.False(go.transform.Find("Panel - Normal").gameObject.activeSelf);
        Assert.Equal("Special", w.SelectItem.Type());
        Assert.Equal("체력 : 2억", Text(go, "Side/Left/MonsterDetailInfo/Label - Hp"));
        Assert.Equal("30억", Text(go, "Side/Right/Cost/Label - Cost"));
        Assert.Equal("status_icon_coin", go.transform.Find("Side/Right/Cost/Sprite - Cost").GetComponent<UISprite>().spriteName);

        Data.MyGold = 5000000000ul;
        Tap(w, "Btn - Spawn");
        Assert.True(Said("입장비가 부족합니다."));
        Assert.Equal(5000000000ul, Data.MyGold);
        Assert.True(go.activeSelf);
        Assert.Equal("IDLE", Monsters.GetStageState());

        Data.MyGold = 7000000000ul;
        Tap(w, "Btn - Spawn");
        Assert.Equal(1000000000ul, Data.MyGold);
        Assert.False(go.activeSelf);
        Assert.True(UI.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim);
        Assert.Equal("WAVE", Monsters.GetStageState());
        Assert.Equal(1, Monsters.CurrentRewardGem);
        Assert.Equal(0, Monsters.CurrentRewardGold);
        Assert.Empty(Errors());
    }
}
