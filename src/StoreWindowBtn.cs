/*
 * Handles one store button whose role comes from the inspector value _type. Open and Exit show or
 * hide the StoreWindow popup through UIManager, and the three tab roles pass a tab name to
 * StoreWindow.ClickBtn. The tab roles also own a label that StoreWindow recolors through
 * UpdateLabel.
 */
using UnityEngine;
public class StoreWindowBtn : BaseUI {

    /// <summary>
    /// The field is serialized by integer value, so append new members at the end to keep choices
    /// already made in the inspector.
    /// </summary>
    private enum useType
    {
        Open,
        Exit,
        GemStore,
        UnitStore,
        Ad
    }
    [SerializeField]
    private useType _type;
    private UILabel _label;
    private void OnClick()
    {
        switch (_type)
        {
            case useType.Open:
                UIManager.Instance.ActivePopUp("StoreWindow");
                // UpdateText runs after ActivePopUp so the daily counter is current every time the
                // window opens, not only when the Unit tab is clicked.
                UIManager.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow>().UpdateText();
                SoundManager.Instance.PlaySound("OpenWindow");
                break;
            case useType.Exit:
                UIManager.Instance.DeActivePopUp("StoreWindow");
                 SoundManager.Instance.PlaySound("ClickSound");
                break;
            case useType.GemStore:
                UIManager.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow>().ClickBtn("Gem");
                SoundManager.Instance.PlaySound("ClickSound");
                break;
            case useType.UnitStore:
                UIManager.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow>().ClickBtn("Unit");
                SoundManager.Instance.PlaySound("ClickSound");
                break;
            case useType.Ad:
                UIManager.Instance.ExportUI("StoreWindow").GetComponent<StoreWindow>().ClickBtn("Ad");
                SoundManager.Instance.PlaySound("ClickSound");
                break;
        }

    }
    /// <summary>
    /// Highlights the label with [FFAE00] when isSelected is true and uses white otherwise. Open and
    /// Exit buttons ignore this call, which matters because their _label is null.
    /// </summary>
    public void UpdateLabel(bool isSelected)
    {
        switch (_type)
        {
            case useType.GemStore:
                _label.text = (isSelected) ? "[FFAE00]보석 구매" : "[FFFFFF]보석 구매";
                break;
            case useType.UnitStore:
                _label.text = (isSelected) ? "[FFAE00]유닛 & 룬 뽑기" : "[FFFFFF]유닛 & 룬 뽑기";
                break;
            case useType.Ad:
                _label.text = (isSelected) ? "[FFAE00]광고 시청" : "[FFFFFF]광고 시청";
                break;
        }
    }
    protected override void Awake()
    {
        base.Awake();
        // Only the tab roles look up a child named Label. GemStore starts highlighted, which
        // matches the state that ClickBtn("Gem") produces.
        if(_type == useType.Ad || _type == useType.GemStore || _type == useType.UnitStore)
        {
            _label = transform.Find("Label").GetComponent<UILabel>();
            if (_type == useType.GemStore)
            {
                _label.text = "[FFAE00]보석 구매";
            }
        }
    }
   
}
