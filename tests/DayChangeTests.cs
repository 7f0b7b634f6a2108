using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayChangeTests : MainSceneSetup
{
    private static QuestManager Quests { get { return Singleton<QuestManager>.Instance; } }

    /// <summary>A later launch whose last save was at the given time, with today's counts used.</summary>
    private static void LaunchAfter(string logoutTime)
    {
        PlayerPrefs.SetInt("_startgame", 1);
        PlayerPrefs.SetString("_logoutTime", logoutTime);
        PlayerPrefs.SetInt("_dayRaidCnt", 3);
        PlayerPrefs.SetInt("_dayGemCnt", 4);
        PlayerPrefs.SetInt("KillCnt", 50);
        StartGame();
        Frames(40);
    }

    [Theory]
    [InlineData("2026-12-14 20:00:00", true)]
    [InlineData("2026-11-15 20:00:00", true)]
    [InlineData("2026-12-15 08:00:00", false)]
    public void TheServerDateResetsTheDailyCountsOnceOnANewDay(string logoutTime, bool newDay)
    {
        Serve(c => { c.Response.Headers["Date"] = "Tue, 15 Dec 2026 03:00:00 GMT"; Answer(c, ""); });
        LaunchAfter(logoutTime);

        Assert.Equal("2026-12-15 12:00", Singleton<TimeManager>.Instance.Time.ToString("yyyy-MM-dd HH:mm"));
        var counts = new[] { Data.MyDayRaidCnt, Data.MyDayGemCnt, Quests.DayQuestList[1], PlayerPrefs.GetInt("_dayRaidCnt"), PlayerPrefs.GetInt("KillCnt") };
        Assert.Equal(newDay ? new[] { 0, 0, 0, 0, 0 } : new[] { 3, 4, 50, 3, 50 }, counts);
        Assert.Equal(newDay, Notices().Contains("하루가 지났습니다."));
        Assert.Equal(newDay ? "10 / 10" : "6 / 10", UI.ExportUI("StoreWindow").transform.Find("2. Panel - Unit/ItemTable/StoreItem4/BuyBtn/Label - Cnt").GetComponent<UILabel>().text);

        Data.MyDayRaidCnt = 2;
        Frames(40);
        Assert.Equal(2, Data.MyDayRaidCnt);
        Assert.Empty(Errors());
    }

    [Fact]
    public void WithoutTheServerTheDeviceClockIsUsedAndNothingResets()
    {
        LaunchAfter("2026-01-01 20:00:00");

        Assert.False(TimeManager.IsReady);
        Assert.InRange((DateTime.Now - Singleton<TimeManager>.Instance.Time).TotalSeconds, -5, 5);
        Assert.Equal(new[] { 3, 4, 50 }, new[] { Data.MyDayRaidCnt, Data.MyDayGemCnt, Quests.DayQuestList[1] });
    }
}
