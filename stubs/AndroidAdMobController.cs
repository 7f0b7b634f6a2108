// Stand-in for the AdMob plugin's AndroidAdMobController (rewarded videos): no video loads unless
// a test's own call readies one and says whether watching it rewards; showing it then opens it,
// rewards when so set, and closes it.
using System;

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    private static bool? _testVideoRewards;
    private bool _loaded;

    public event Action OnRewardedVideoAdOpened;
    public event Action OnRewardedVideoLoaded;
    public event Action OnRewardedVideoAdClosed;
    public event Action<string, int> OnRewarded;

    /// <summary>Test switch: the next rewarded video loads, and rewards when watched if told so.</summary>
    public static void ReadyForTest(bool rewards) { _testVideoRewards = rewards; }
    internal static void Reset() { _testVideoRewards = null; }

    public void SetRewardedVideoAdUnitID(string id) { }

    public void LoadRewardedVideo()
    {
        _loaded = _testVideoRewards.HasValue;
        if (_loaded) OnRewardedVideoLoaded?.Invoke();
    }

    internal void ShowRewardedVideo()
    {
        if (!_loaded) return;
        bool rewards = _testVideoRewards == true;
        _loaded = false;
        _testVideoRewards = null;
        OnRewardedVideoAdOpened?.Invoke();
        if (rewards) OnRewarded?.Invoke("Reward", 1);
        OnRewardedVideoAdClosed?.Invoke();
    }
}
