/*
 * A click closes the "AdRewardWindow" popup through UIManager.DeActiveParentPopUp.
 */
using UnityEngine;

public class AdRewardWindowBtn : BaseUI
{
    private void OnClick()
    {
        Singleton<UIManager>.Instance.DeActiveParentPopUp("AdRewardWindow");
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
