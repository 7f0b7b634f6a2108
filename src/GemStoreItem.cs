/*
 * Clicking adds _itemReward to the player's gems and then redraws the gem display through
 * UIManager.
 */
using UnityEngine;

public class GemStoreItem : BaseUI
{

    [SerializeField]
    private int _itemPrice;
    [SerializeField]
    private int _itemReward;


    void OnClick()
    {
        Singleton<PlayerData>.Instance.MyGem += _itemReward;
        Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();

    }
    protected override void Awake()
    {

        base.Awake();

    }
}
