/*
 * Finds and caches the UILabel under the child named "Label - Number" on wake.
 */
using UnityEngine;

public class AccelatorButton : BaseUI
{
    private UILabel _uilabel;

    private void OnClick()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        _uilabel = transform.Find("Label - Number").GetComponent<UILabel>();
    }
}
