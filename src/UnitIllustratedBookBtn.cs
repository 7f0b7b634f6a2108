/*
 * Opens or closes the UnitIllustratedBook popup through UIManager, chosen by the _type set on each
 * instance in the inspector, and plays the click sound in both cases.
 */
using UnityEngine;

public class UnitIllustratedBookBtn : BaseUI {

    enum UseType
    {
        Open,
        Exit
    }

    [SerializeField]
    private UseType _type;

    void OnClick()
    {
        switch (_type)
        {
            case UseType.Open:
                Singleton<UIManager>.Instance.ActivePopUp("UnitIllustratedBook");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
            case UseType.Exit:
                Singleton<UIManager>.Instance.DeActivePopUp("UnitIllustratedBook");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }
}
