/*
 * Lets the Escape key dismiss an enchant result popup, choosing the close call from two inspector
 * settings: the context (tower info or unit inventory) and whether the popup shows a success or a
 * failure.
 */
using UnityEngine;

public class EnchantSucessFail : BaseUI
{
    [SerializeField]
    private UseType _type;
    private enum UseType
    {
        TowerInfo,
        Inventory
    }

    [SerializeField]
    private UseType2 _type2;
    private enum UseType2
    {
        Success,
        Fail
    }

    // Use this for initialization
    protected override void Awake () {
        base.Awake ();
    }

    /// <summary>
    /// Runs every frame while the popup is active and reacts only on the frame Escape is pressed.
    /// </summary>
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Each branch mirrors the Success and Fail cases of EnchantBtn.OnClick but plays no
            // click sound, so the two must change together for Escape and the buttons to behave
            // alike.
            switch(_type)
            {
            case UseType.TowerInfo :
                switch(_type2)
                {
                case UseType2.Success :
                    // Closing a success depends on CompareEnchant: true passes false to the close
                    // call, and false passes true.
                    if(Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().CompareEnchant())
                        Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantSuccess", false);
                    else
                        Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantSuccess", true);
                    break;
                case UseType2.Fail :
                    Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantFail", false);
                    break;
                }
                break;
            case UseType.Inventory :
                switch(_type2)
                {
                case UseType2.Success :
                    if(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().CompareEnchant())
                        Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantSuccess", false);
                    else
                        Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantSuccess", true);
                    break;
                case UseType2.Fail :
                    Singleton<UIManager>.Instance.DeActiveEndPopUp( "EndEnchantFail", false);
                    break;
                }
                break;
                
            }
        }
    }
}
