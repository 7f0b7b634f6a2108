/*
 * Handles the Yes and No buttons of the awaken popup. Yes awakens the selected unit and closes the
 * popup; No closes it in TowerInfo mode and plays a click sound.
 */
using UnityEngine;

public class AwakenWindowBtn : BaseUI {

    enum useType
    {
        TowerInfo,
        UnitInventory
    }

    [SerializeField]
    private useType _useType;

    enum BtnType
    {
        Yes,
        No
    }

    [SerializeField]
    private BtnType _btnType;

    void OnClick()
    {
        switch (_btnType)
        {
            // AwakenUnit plays its own success or error sound, so Yes adds no click sound here,
            // and the popup closes either way.
            case BtnType.Yes:
                Singleton<UIManager>.Instance.ExportUI("AwakenWindow").GetComponent<AwakenWindow>().AwakenUnit();
                Singleton<UIManager>.Instance.DeActivePopUp("AwakenWindow");
                break;
            case BtnType.No:

                switch (_useType)
                {
                    case useType.TowerInfo:
                        Singleton<UIManager>.Instance.DeActivePopUp("AwakenWindow");
                        break;
                    case useType.UnitInventory:

                        break;
                }
                
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();        
    }
}
