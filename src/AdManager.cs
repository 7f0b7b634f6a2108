/*
 * Shows rewarded and interstitial ads, trying the Unity Ads "rewardedVideo" placement first and
 * falling back to AdMob, then pays out according to the _type recorded by ShowRewardedAd. Awake
 * registers the AdMob unit IDs, creates the banner, hooks the load, open, reward and close events
 * and starts the first loads, and those events keep the readiness flags current. _ading blocks a
 * second show until a reward or close callback clears it. A watch can start a cooldown coroutine
 * that counts down on the store's first ad item, and InitAdManager resumes a saved cooldown
 * through LateChargeTime.
 */
using SA.Common.Pattern;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : Singleton<AdManager>
{
    private const string MY_APP_ID = "YOUR_ADMOB_APP_ID";

    //배너
    private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    //전연 삽입형 (isInterstisialsReady)
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    //보상형 (IsRewardedVideoAdReady)
    private const string MY_REWARDED_VIDEO_AD_UNIT_ID = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

    /// <summary>
    /// Set true by the load callbacks and false by the open callbacks, so each flag tells whether a
    /// loaded ad of that kind is waiting.
    /// </summary>
    [SerializeField]
    private bool IsInterstisialsAdReady;
    [SerializeField]
    private bool IsRewardedVideoIsAdReady;

    private GoogleMobileAdBanner _adBanner;
    /// <summary>
    /// Cooldown length in minutes, added to the current time when a watch starts its cooldown.
    /// </summary>
    private int _itvTime = 1;

    /// <summary>
    /// True only while a cooldown coroutine runs; RemainTime reads it to decide whether any time is
    /// left.
    /// </summary>
    private bool _timecor;

    /// <summary>
    /// Moment the current cooldown ends, compared each frame against TimeManager's time.
    /// </summary>
    private DateTime _nextTime;
    /// <summary>
    /// Remaining cooldown carried in the Minute and Second fields of a DateTime, which
    /// LateChargeTime reads back as seconds.
    /// </summary>
    private DateTime _remainTime;

    public DateTime RemainTime
    {
        get
        {
            if (_timecor)
            {
                // Keeps the current date and hour and puts the remaining minutes and seconds into
                // the time fields, e.g. 2 min 30 s left gives Minute 2, Second 30.
                _remainTime = new DateTime(Singleton<TimeManager>.Instance.Time.Year, Singleton<TimeManager>.Instance.Time.Month, Singleton<TimeManager>.Instance.Time.Day, Singleton<TimeManager>.Instance.Time.Hour, (_nextTime - Singleton<TimeManager>.Instance.Time).Minutes, (_nextTime - Singleton<TimeManager>.Instance.Time).Seconds);
            }
            else
            {
                _remainTime = new DateTime(1, 1, 1, 0, 0, 0);
            }
            return _remainTime;
        }

        set
        {
            _remainTime = value;
        }
    }

    /// <summary>
    /// Set when an ad is shown and cleared by AdClosed, AdmobReward or RewardAd; while set,
    /// ShowRewardedAd returns at once.
    /// </summary>
    public bool _ading;
    /// <summary>
    /// Reward kind read by both reward callbacks: "Gold", "Gem" or "GemReward"; any other value
    /// grants nothing.
    /// </summary>
    public string _type = "Key";

    /// <summary>
    /// Starts a fresh cooldown of _itvTime minutes and writes the countdown onto the store's first
    /// ad item every frame until it expires.
    /// </summary>
    private IEnumerator AdMobRewardedAdCoolTime()
    {
        _timecor = true;
        AdStoreItem item = Singleton<UIManager>.Instance.ExportUI("StoreWindow").transform.Find("3. Panel - Ad").Find("ItemTable").Find("StoreItem0").GetComponent<AdStoreItem>();

        _nextTime = Singleton<TimeManager>.Instance.Time.AddMinutes(_itvTime);

        while (true)
        {
            string minute = (_nextTime - Singleton<TimeManager>.Instance.Time).Minutes.ToString();
            string sec = (_nextTime - Singleton<TimeManager>.Instance.Time).Seconds.ToString();

            // Pads single-digit seconds so the label reads "1 : 05" rather than "1 : 5".
            if ((_nextTime - Singleton<TimeManager>.Instance.Time).Seconds < 10)
            {
                sec = "0" + sec;
            }

            item.UpdateAdItem(minute + " : " + sec, false);

            if (_nextTime < Singleton<TimeManager>.Instance.Time)
            {
                break;
            }

            yield return null;
        }

        // Clearing the flag first makes RemainTime report zero; then the item is marked ready and
        // a new AdMob rewarded video is requested.
        _timecor = false;
        item.UpdateAdItem("시청하기", true);
        AndroidAdMob.Client.LoadRewardedVideo();
    }

    /// <summary>
    /// Same countdown as AdMobRewardedAdCoolTime, but the end time comes from the saved remaining
    /// time via LateChargeTime.
    /// </summary>
    private IEnumerator PrevAdCoolTime()
    {
        _timecor = true;
        AdStoreItem item = Singleton<UIManager>.Instance.ExportUI("StoreWindow").transform.Find("3. Panel - Ad").Find("ItemTable").Find("StoreItem0").GetComponent<AdStoreItem>();

        LateChargeTime();

        while (true)
        {
            string minute = (_nextTime - Singleton<TimeManager>.Instance.Time).Minutes.ToString();
            string sec = (_nextTime - Singleton<TimeManager>.Instance.Time).Seconds.ToString();

            if ((_nextTime - Singleton<TimeManager>.Instance.Time).Seconds < 10)
            {
                sec = "0" + sec;
            }

            item.UpdateAdItem(minute + " : " + sec, false);

            if (_nextTime < Singleton<TimeManager>.Instance.Time)
            {
                break;
            }

            yield return null;
        }

        _timecor = false;
        item.UpdateAdItem("시청하기", true);
        AndroidAdMob.Client.LoadRewardedVideo();
    }

    /// <summary>
    /// Sets _nextTime from the saved remaining cooldown minus the time since PlayerData.LogoutTime;
    /// _remainTime must already hold the saved value.
    /// </summary>
    public void LateChargeTime()
    {
        TimeSpan ts = Singleton<TimeManager>.Instance.Time - DateTime.Parse(Singleton<PlayerData>.Instance.LogoutTime);
        // After 180 seconds or more away, the cooldown counts as finished and ends now.
        if (ts.TotalSeconds >= 180)
        {
            _nextTime = Singleton<TimeManager>.Instance.Time;
        }
        else
        {
            // Example: 0:45 saved and 20 s away gives 45 - 20 = 25, so the cooldown ends 25
            // seconds from now.
            _nextTime = Singleton<TimeManager>.Instance.Time.AddSeconds(_remainTime.Minute * 60 + _remainTime.Second - (int)ts.TotalSeconds);
        }
    }

    private void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }

    private void OnInterstisialsOpened()
    {
        IsInterstisialsAdReady = false;
    }

    private void OnRewardedVideoLoaded()
    {
        IsRewardedVideoIsAdReady = true;
    }

    private void OnRewardedVideoOpened()
    {
        IsRewardedVideoIsAdReady = false;
    }

    /// <summary>
    /// Unit IDs are registered before the banner is created, and the event handlers are attached
    /// before the first interstitial and rewarded loads are requested.
    /// </summary>
    private void Awake()
    {
        AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
        AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(MY_REWARDED_VIDEO_AD_UNIT_ID);

        _adBanner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperRight, GADBannerSize.SMART_BANNER);

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpened;

        AndroidAdMob.Client.LoadInterstitialAd();

        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdOpened += OnRewardedVideoOpened;
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewarded += AdmobReward;
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += AdClosed;

        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
    }

    /// <summary>
    /// Resumes a cooldown saved under the PlayerPrefs key "RewardedAdTime"; nothing happens when
    /// the key is missing or empty.
    /// </summary>
    public void InitAdManager()
    {
        if (PlayerPrefs.HasKey("RewardedAdTime") && PlayerPrefs.GetString("RewardedAdTime") != string.Empty)
        {
            _remainTime = DateTime.Parse(PlayerPrefs.GetString("RewardedAdTime"));
            StartCoroutine("PrevAdCoolTime");
        }
    }

    /// <summary>
    /// Clears the busy flag and DropItemManager's dictionary when an AdMob rewarded video closes.
    /// </summary>
    void AdClosed()
    {
        _ading = false;
        Singleton<DropItemManager>.Instance.ClearDic();
    }

    /// <summary>
    /// Shows a rewarded ad for the given reward kind; cool starts the one-minute cooldown as soon
    /// as an ad begins showing, before any reward arrives.
    /// </summary>
    public void ShowRewardedAd(string type, bool cool)
    {
        _type = type;

        if (_ading == true)
        {
            return;
        }

        // AdMob is used only when the Unity placement is not ready and an AdMob video has loaded.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            _ading = true;
            ShowOptions options = new ShowOptions { resultCallback = RewardAd };
            Advertisement.Show("rewardedVideo", options);

            if (cool)
            {
                StartCoroutine("AdMobRewardedAdCoolTime");
            }
        }
        else if (IsRewardedVideoIsAdReady)
        {
            _ading = true;
            AndroidAdMob.Client.ShowRewardedVideo();

            if (cool)
            {
                StartCoroutine("AdMobRewardedAdCoolTime");
            }
        }
        else if (Advertisement.IsReady("rewardedVideo") == false && IsRewardedVideoIsAdReady == false)
        {
            // With neither network ready, a not-ready message is shown and _ading stays false.
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("아직 광고가 준비되지 않았습니다.");
        }
    }

    /// <summary>
    /// AdMob reward callback; the string and amount it receives are ignored and the payout follows
    /// _type.
    /// </summary>
    private void AdmobReward(string str, int value)
    {
        switch (_type)
        {
            case "Gold":
                // Gold pays four times DropItemManager.GetGold(), e.g. 250 becomes +1,000 shown
                // with thousands separators; Gem pays three times GetGem().
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FFC300]+ " + (Singleton<DropItemManager>.Instance.GetGold() * 4).ToString("N0") + " Gold");
                Singleton<PlayerData>.Instance.MyGold += Singleton<DropItemManager>.Instance.GetGold() * 4;
                Singleton<UIManager>.Instance.ExportUI("MyGold").GetComponent<CurrentGoldUI>().UpdateGold();
                break;
            case "Gem":
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF0079]+ " + (Singleton<DropItemManager>.Instance.GetGem() * 3).ToString() + " Gem");
                Singleton<PlayerData>.Instance.MyGem += Singleton<DropItemManager>.Instance.GetGem() * 3;
                Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                break;
            // GemReward is a flat 30 gems, independent of DropItemManager.
            case "GemReward":
                Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF00A4]광고 시청 완료 + 30잼");
                Singleton<PlayerData>.Instance.MyGem += 30;
                Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                break;
            default:
                break;
        }
        // Every AdMob reward, whatever _type, counts toward daily quest slot 2, requests the next
        // AdMob video and clears DropItemManager's dictionary.
        _ading = false;
        Singleton<QuestManager>.Instance.DayQuestList[2] += 1;
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
        Singleton<DropItemManager>.Instance.ClearDic();
        Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
    }

    /// <summary>
    /// Unity Ads result callback; only a Finished watch pays out, with the same amounts as
    /// AdmobReward.
    /// </summary>
    private void RewardAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    switch (_type)
                    {
                        case "Gold":
                            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FFC300]+ " + (Singleton<DropItemManager>.Instance.GetGold() * 4).ToString("N0") + " Gold");
                            Singleton<PlayerData>.Instance.MyGold += Singleton<DropItemManager>.Instance.GetGold() * 4;
                            Singleton<UIManager>.Instance.ExportUI("MyGold").GetComponent<CurrentGoldUI>().UpdateGold();
                            break;
                        case "Gem":
                            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF0079]+ " + (Singleton<DropItemManager>.Instance.GetGem() * 3).ToString() + " Gem");
                            Singleton<PlayerData>.Instance.MyGem += Singleton<DropItemManager>.Instance.GetGem() * 3;
                            Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                            break;
                        case "GemReward":
                            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF00A4]광고 시청 완료 + 30잼");
                            Singleton<PlayerData>.Instance.MyGem += 30;
                            Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                            break;
                        default:
                            break;
                    }
                    Singleton<QuestManager>.Instance.DayQuestList[2] += 1;
                    Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
            default:
                break;
        }

        // This cleanup runs for every result, skipped and failed included.
        _ading = false;
        Singleton<DropItemManager>.Instance.ClearDic();
        Singleton<UIManager>.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow>().UpdateText();
    }
}
