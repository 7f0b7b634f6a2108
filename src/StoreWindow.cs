/*
 * Switches the store popup between three panels and keeps the tab buttons' highlight and a daily
 * counter label in step with them. Awake collects the panels and the StoreWindowBtn tab buttons in
 * matching order, so indexes 0, 1 and 2 each pair a panel with its button. ClickBtn uses that
 * index both to show one panel and to tell each button whether it is selected. The counter shows
 * 10 minus PlayerData.MyDayGemCnt and is refreshed when the Unit tab opens or when UpdateText is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
public class StoreWindow : BaseUI
{

    private UILabel _adCntLabel;
    private UILabel _dayCntLabel;
    /// <summary>
    /// Holds the panels in the order Stone, Unit, Ad; this must line up with _btnList, which
    /// ClickBtn indexes the same way.
    /// </summary>
    private List<GameObject> _panelList = new List<GameObject>();
    private List<GameObject> _btnList = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();
        GameObject temp = transform.Find("1. Panel - Stone").gameObject;
        _panelList.Add(temp); temp = transform.Find("2. Panel - Unit").gameObject;
        _panelList.Add(temp); temp = transform.Find("3. Panel - Ad").gameObject;
        _panelList.Add(temp);

        GameObject btn = transform.Find("Main").Find("BtnGroup").Find("GemBtn").gameObject;
        _btnList.Add(btn);
        btn = transform.Find("Main").Find("BtnGroup").Find("UnitBtn").gameObject;
        _btnList.Add(btn);
        btn = transform.Find("Main").Find("BtnGroup").Find("AdBtn").gameObject;
        _btnList.Add(btn);

        // The counter label is found through a fixed chain of child names under the Unit panel;
        // renaming any object on that chain makes Find return null and this line throw.
        _dayCntLabel = transform.Find("2. Panel - Unit").Find("ItemTable").Find("StoreItem4").Find("BuyBtn").Find("Label - Cnt").GetComponent<UILabel>();
      
        // Hiding the window only after the lookups means they run while it is still active. Later
        // openings reuse these references, because Awake does not run again.
        gameObject.SetActive(false);

    }
    /// <summary>
    /// The type string is matched against Gem, Unit and Ad exactly; any other string leaves the
    /// panels and labels as they were.
    /// </summary>
    public void ClickBtn(string type)
    {
        switch (type)
        {
            case "Gem":
                for (int i = 0; i < _panelList.Count; i++)
                {
                    if (i == 0)
                    {
                        _panelList[i].SetActive(true);
                    }
                    else
                    {
                        _panelList[i].SetActive(false);
                    }
                }
                for (int i = 0; i < _btnList.Count; i++)
                {
                    if (i == 0)
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(true);
                    }
                    else
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(false);
                    }
                }
                break;
            case "Unit":
                // For example, MyDayGemCnt 3 gives "7 / 10". A count above 10 shows a negative
                // number, since nothing clamps it.
                _dayCntLabel.text = (10-PlayerData.Instance.MyDayGemCnt).ToString() + " / " + (10).ToString();
                for (int i = 0; i < _panelList.Count; i++)
                {
                    if (i == 1)
                    {
                        _panelList[i].SetActive(true);
                    }
                    else
                    {
                        _panelList[i].SetActive(false);
                    }
                }
                for (int i = 0; i < _btnList.Count; i++)
                {
                    if (i == 1)
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(true);
                    }
                    else
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(false);
                    }
                }
                break;
            case "Ad":
                for (int i = 0; i < _panelList.Count; i++)
                {
                    if (i == 2)
                    {
                        _panelList[i].SetActive(true);
                    }
                    else
                    {
                        _panelList[i].SetActive(false);
                    }
                }
                for (int i = 0; i < _btnList.Count; i++)
                {
                    if (i == 2)
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(true);
                    }
                    else
                    {
                        _btnList[i].GetComponent<StoreWindowBtn>().UpdateLabel(false);
                    }
                }
                break;
        }
    }
    public void UpdateText()
    {
        _dayCntLabel.text = (10 - PlayerData.Instance.MyDayGemCnt).ToString() + " / " + (10).ToString();
    }
    /// <summary>
    /// Unity calls Update only while the window is active, so Escape closes the popup only while it
    /// is open.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.DeActivePopUp("StoreWindow");
            SoundManager.Instance.PlaySound("ClickSound");
        }
    }
}
