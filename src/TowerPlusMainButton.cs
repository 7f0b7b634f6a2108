/*
 * Button whose click handler takes no action, and whose Awake only calls the base class.
 */
using UnityEngine;

public class TowerPlusMainButton : BaseUI
{
	private void OnClick()
    {
        if (UIManager.Instance.UsingPopUp)
            return;
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
