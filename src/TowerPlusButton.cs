/*
 * Button whose click returns early when a popup is open and otherwise does nothing; every frame it
 * calls TransPos with a zero vector.
 */
using UnityEngine;

/// <summary>
/// TowerPlusButton
/// </summary>
public class TowerPlusButton : BaseUI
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

    private void Update()
    {
        TransPos(Vector3.zero);
    }
}
