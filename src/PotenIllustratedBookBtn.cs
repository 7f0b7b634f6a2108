/*
 * Opens or closes the potential book popup through UIManager, depending on the serialized type,
 * and plays a different sound for each action.
 */
using UnityEngine;

public class PotenIllustratedBookBtn : BaseUI {

    [SerializeField]
    private useType _type;


    /// <summary>
    /// NGUI sends this on click. A type other than Open or Exit does nothing.
    /// </summary>
    private void OnClick()
    {
        switch (_type)
        {
            case useType.Open:
                Singleton<UIManager>.Instance.ActivePopUp("PotenIllustratedBook");
                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;

            case useType.Exit:
                Singleton<UIManager>.Instance.DeActivePopUp("PotenIllustratedBook");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    private enum useType
    {
        Open = 0,
        Exit
    }
}
