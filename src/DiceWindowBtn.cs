/*
 * Handles the yes and no buttons of the poten reroll popup: Yes calls PotenDice on the DiceWindow
 * registered for the chosen context, and No plays a back sound and closes that popup.
 */
using UnityEngine;

public class DiceWindowBtn : BaseUI
{
    [SerializeField]
    private BtnType _type;
    private enum BtnType
    {
        Yes,
        No
    }

    /// <summary>
    /// Must name the same context as the DiceWindow it serves, or the button acts on the other
    /// context's popup.
    /// </summary>
    [SerializeField]
    private useType _usetype;
    private enum useType
    {
        TowerInfo,
        Inventory
    }

    protected override void Awake ()
    {
        base.Awake ();
    }

    void OnClick()
    {
        switch(_type)
        {
        case BtnType.Yes:
          
            switch(_usetype)
            {
            case useType.TowerInfo:
                // Yes plays no sound here; PotenDice plays its own upgrade or error sound.
                Singleton<UIManager>.Instance.ExportUI("InfoDiceWindow").GetComponent<DiceWindow>().PotenDice();
                break;
            case useType.Inventory:
                Singleton<UIManager>.Instance.ExportUI("InvenDiceWindow").GetComponent<DiceWindow>().PotenDice();
                break;
            }
            break;
        case BtnType.No:
            Singleton<SoundManager>.Instance.PlaySound("ClickBack");
            switch(_usetype)
            {
            case useType.TowerInfo:
                Singleton<UIManager>.Instance.DeActivePopUp( "InfoDiceWindow");
                break;
              case useType.Inventory:
                Singleton<UIManager>.Instance.DeActiveParentPopUp( "InvenDiceWindow", false);
                break;
            }
            break;
        }
    }
}
