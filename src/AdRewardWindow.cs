/*
 * Hides its window object right after the base UI setup on wake.
 */
using UnityEngine;

public class AdRewardWindow : BaseUI
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.SetActive(false);
    }
}
