/*
 * Handles a purchase button in the gem shop; the inspector-set type decides what a click buys.
 * Each branch checks PlayerData gems against the price, then deducts them, refreshes the gem
 * display, adds materials to the MaterialInventoryWindow and plays a purchase sound. If the gems
 * fall short, it shows an error text and sound instead. The EpicGem type also enforces a daily
 * count of 10 kept in PlayerData and keeps a remaining-count label, which Awake looks up only for
 * that type.
 */
using UnityEngine;

public class UnitStoreItem : BaseUI
{
    /// <summary>
    /// Serialized, so the inspector value is already set when Awake decides whether to look up the
    /// count label.
    /// </summary>
    [SerializeField]
    private useType _type;
    [SerializeField]
    private int _itemPrice;
    [SerializeField]
    private int _itemReward;
    private UILabel _dayCntLabel;

    void OnClick()
    {
        switch(_type)
        {
            case useType.Unit:
                // Buys _itemReward units of the material prefab loaded from
                // MaterialItem/MaterialItem3.
                if (Singleton<PlayerData>.Instance.MyGem >= _itemPrice)
                {
                    Singleton<PlayerData>.Instance.MyGem -= _itemPrice;
                    Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();

                    Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                        AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem3")).GetComponent<MaterialItem>(), _itemReward, true);

                    Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("잼이 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }
                break;

            case useType.Rune:
                if(Singleton<PlayerData>.Instance.MyGem >= _itemPrice)
                {
                    Singleton<PlayerData>.Instance.MyGem -= _itemPrice;
                    Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();

                    // The roll is 1–100 inclusive, because the int upper bound of Random.Range is
                    // exclusive. It picks a tier: 56–100 is 45%, 28–55 is 28%, 11–27 is 17%, 3–10
                    // is 8% and 1–2 is 2%. Each tier then loads one of 18 consecutive material
                    // prefabs, e.g. the first tier draws numbers 100 through 117.
                    int randRune = Random.Range(1, 101);

                    if(randRune >= 56)
                    {
                        Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                            AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem" + Random.Range(100, 118))).GetComponent<MaterialItem>(), 1, true);
                    }
                    else if(randRune <= 55 && randRune >= 28)
                    {
                        Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                           AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem" + Random.Range(118, 136))).GetComponent<MaterialItem>(), 1, true);
                    }
                    else if (randRune <= 27 && randRune >= 11)
                    {
                        Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                           AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem" + Random.Range(136, 154))).GetComponent<MaterialItem>(), 1, true);
                    }
                    else if (randRune <= 10 && randRune >= 3)
                    {
                        Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                           AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem" + Random.Range(154, 172))).GetComponent<MaterialItem>(), 1, true);
                    }
                    else if(randRune <= 2)
                    {
                        Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                           AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem" + Random.Range(172, 190))).GetComponent<MaterialItem>(), 1, true);
                    }

                    Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }
                break;

            case useType.EpicGem:

                if (Singleton<PlayerData>.Instance.MyGem >= _itemPrice)
                {
                    // The daily limit is tested only after the gem check passes. Hitting it
                    // returns with no sound and no deduction; with 10 purchases recorded, the 11th
                    // is refused.
                    if(Singleton<PlayerData>.Instance.MyDayGemCnt >= 10)
                    {
                        Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("일일 횟수 초과");
                        return;
                    }

                    Singleton<PlayerData>.Instance.MyGem -= _itemPrice;
                    Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();

                    // Each EpicGem purchase grants 15 of MaterialItem4. The counter rises after
                    // the grant, so the UpdateLabel call below shows the new remainder.
                    Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().
                           AddItem(((GameObject)Resources.Load("MaterialItem/MaterialItem4")).GetComponent<MaterialItem>(), 15, true);

                    Singleton<PlayerData>.Instance.MyDayGemCnt += 1;
                    Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                    UpdateLabel();
                }
                else
                {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }

                break;

        }
    }

    private enum useType
    {
        Unit,
        Rune,
        EpicGem,
    }

    /// <summary>
    /// Shows the purchases left today, e.g. MyDayGemCnt 3 gives "7 / 10". The type check matches
    /// Awake, which finds the label only for EpicGem.
    /// </summary>
    public void UpdateLabel()
    {
        if(_type == useType.EpicGem)
        {
            _dayCntLabel.text = (10 - Singleton<PlayerData>.Instance.MyDayGemCnt) + " / " + 10;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The count label is looked up only for EpicGem; for other types _dayCntLabel stays null.
        if (_type == useType.EpicGem)
        {
            _dayCntLabel = transform.Find("BuyBtn").Find("Label - Cnt").GetComponent<UILabel>();
        }
    }
}
