using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardedAdTests : MainSceneSetup
{
    private static GameObject StoreAd { get { return UI.ExportUI("StoreWindow").transform.Find("3. Panel - Ad/ItemTable/StoreItem0").gameObject; } }
    private static string StoreAdLabel { get { return StoreAd.transform.Find("BuyBtn/Label").GetComponent<UILabel>().text; } }
    private static int AdQuest { get { return Singleton<QuestManager>.Instance.DayQuestList[2]; } }

    private static void Launch()
    {
        PlayerPrefs.SetInt("_startgame", 1);
        StartGame();
    }

    /// <summary>A stage's drops in the reward window, whose ad button is then pressed.</summary>
    private static void WatchForDrops(int item, int count)
    {
        Singleton<DropItemManager>.Instance.AddItem(item, count);
        UI.ActivePopUp("RewardWindow");
        UI.ExportUI("RewardWindow").GetComponent<RewardWindow>().InitWindow();
        Click(UI.ExportUI("RewardWindow").transform.Find("Base/BtnGroup/admultibtn").gameObject);
    }

    private static void WatchStoreAd()
    {
        UI.ActivePopUp("StoreWindow");
        Click(StoreAd);
        UI.DeActivePopUp("StoreWindow");
    }

    [Fact]
    public void AFinishedAdPaysByTypeAndCountsTheAdQuestWhileNoneReadyOrSkippedPaysNothing()
    {
        Launch();
        WatchStoreAd();
        Assert.Contains("아직 광고가 준비되지 않았습니다.", Notices());
        Assert.Equal((0, 0), (Data.MyGem, AdQuest));

        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        WatchForDrops(0, 250);
        Assert.Equal((1000UL, 1), (Data.MyGold, AdQuest));

        AndroidAdMobController.ReadyForTest(true);
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
        WatchForDrops(1, 5);
        Assert.Equal((15, 2), (Data.MyGem, AdQuest));

        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Skipped);
        WatchForDrops(0, 250);
        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Failed);
        WatchForDrops(1, 5);
        Assert.Equal((1000UL, 15, 2), (Data.MyGold, Data.MyGem, AdQuest));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheStoreAdCooldownCountsOnItsLabelAndResumesFromRewardedAdTimeAfterARestart()
    {
        Launch();
        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        WatchStoreAd();
        Assert.Equal((30, 1), (Data.MyGem, AdQuest));
        Assert.Matches("^(0 : 5\\d|1 : 00)$", StoreAdLabel);

        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        WatchStoreAd();
        Assert.Equal(30, Data.MyGem);

        QuitAndRestart();
        Assert.Matches("^0 : 5\\d$", StoreAdLabel);
        Assert.NotEqual("", PlayerPrefs.GetString("RewardedAdTime"));

        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        WatchStoreAd();
        Assert.Equal(30, Data.MyGem);
    }

    [Theory]
    [InlineData(150, 100, "^0 : (48|49|50)$")]
    [InlineData(150, 180, "^시청하기$")]
    [InlineData(40, 100, "^시청하기$")]
    public void ASavedCooldownResumesLessTheTimeAwayAndIsOverAfterThreeMinutesAway(int remaining, int away, string label)
    {
        PlayerPrefs.SetString("RewardedAdTime", new DateTime(2026, 12, 13, 0, remaining / 60, remaining % 60).ToString());
        PlayerPrefs.SetString("_logoutTime", DateTime.Now.AddSeconds(-away).ToString());
        Launch();
        Frames(1);

        Assert.Matches(label, StoreAdLabel);
    }
}
