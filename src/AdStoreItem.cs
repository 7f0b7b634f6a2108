/*
 * Store entry for an ad reward whose label text and clickability are set by AdManager's cooldown
 * through UpdateAdItem; a click while ready requests a rewarded ad.
 */
using UnityEngine;

public class AdStoreItem : BaseUI
{
    private UILabel _btnLabel;

    private enum useType
    {
        Key,
        Gem
    }
    [SerializeField]
    private useType _type;
    private bool _isReady = true;

    public void UpdateAdItem(string str, bool isReady)
    {
        // Looks the label up here if still unset, so UpdateAdItem also works when called before
        // Awake has run.
        if (_btnLabel == null)
        {
            _btnLabel = transform.Find("BuyBtn").Find("Label").GetComponent<UILabel>();
        }
        _btnLabel.text = str;
        _isReady = isReady;
    }

    private void OnClick()
    {
        if (_isReady)
        {
            switch (_type)
            {
                // Key entries do nothing on click; Gem entries request the GemReward ad with the
                // cooldown.
                case useType.Key:
                    break;
                case useType.Gem:
                    Singleton<AdManager>.Instance.ShowRewardedAd("GemReward", true);
                    break;
                default:
                    break;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        _btnLabel = transform.Find("BuyBtn").Find("Label").GetComponent<UILabel>();
    }
}
