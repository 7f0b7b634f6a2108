/*
 * Yes/No buttons of SetItemWindow. Yes applies the rune through SetRune, then both buttons clear
 * the window's selection with SetInfo(null, null), close the popup and play the click sound.
 */
using UnityEngine;

public class SetItemWindowBtn : BaseUI
{

    [SerializeField]
    private useType _type;

    #region Enum
    private enum useType
    {
        Yes,
        No,
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
    }

    private void OnClick()
    {
        switch(_type)
        {
            case useType.Yes:
                Singleton<UIManager>.Instance.ExportUI("SetItemWindow").GetComponent<SetItemWindow>().SetRune();
                break;
            case useType.No:
                break;
        }
        // Clearing must come after SetRune, which reads the stored tower and item.
        Singleton<UIManager>.Instance.ExportUI("SetItemWindow").GetComponent<SetItemWindow>().SetInfo(null, null);
        Singleton<UIManager>.Instance.DeActivePopUp("SetItemWindow");
        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

}
