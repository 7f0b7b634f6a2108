/*
 * Turns material held in the MaterialInventoryWindow into gold, gems or a unit, with the
 * conversion chosen by the _type value set in the inspector. OnClick is the only purchase path:
 * every branch first asks UseableItem whether enough of a material is held, and only then calls
 * UseItem to deduct it and hands out the reward, so a failed check leaves the inventory untouched.
 * All branches reach the other windows through UIManager.Instance.ExportUI by name and play a
 * sound through SoundManager. Awake writes tooltip text for the unit purchases only; the two
 * currency conversions get none.
 */
using UnityEngine;

public class StoneStoreItem : BaseUI {

    /// <summary>
    /// Unity stores a serialized enum field by its integer value, so StoneUnit4 and GemUnit7 sit at
    /// the end rather than beside their groups; inserting or reordering members would silently
    /// change the purchase that existing objects were set to in the inspector.
    /// </summary>
    private enum UseType
    {
        StoneToGold,
        StoneToGem,
        StoneUnit1,
        StoneUnit2,
        StoneUnit3,
        GemUnit1,
        GemUnit2,
        GemUnit3,
        GemUnit4,
        GemUnit5,
        GemUnit6,
        StoneUnit4,
        GemUnit7
    }

    /// <summary>
    /// Picks the single conversion this object performs; OnClick and Awake both read it and nothing
    /// here changes it at runtime.
    /// </summary>
    [SerializeField]
    private UseType _type;
    /// <summary>
    /// Every case follows the same steps: check the material, deduct it, grant the reward and play
    /// ItemPerchase. On a failed check it shows the failure message and plays ErrorSound instead.
    /// The MaterialInventoryWindow is looked up by name twice per purchase rather than cached, so
    /// it must stay registered with UIManager under that name.
    /// </summary>
    private void OnClick()
    {
        switch (_type)
        {
            case UseType.StoneToGold:
                // Costs 100 of material 2. The check must stay ahead of UseItem, because every
                // line inside this block, the deduction and the reward, runs as soon as the check
                // passes.
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 100))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 100);
                    // Adds gold straight to PlayerData; for example 40,000 gold becomes 140,000.
                    // UpdateGold is called after the addition, so whatever it reads already
                    // includes the extra 100,000.
                    PlayerData.Instance.MyGold += 100000;
                    UIManager.Instance.ExportUI("MyGold").GetComponent<CurrentGoldUI>().UpdateGold();
                    // The bracketed hex prefix colors the message; the amount shown is typed by
                    // hand and has to be kept in step with the 100000 above.
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FFC300]+100,000 Gold");
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    // Reached when UseableItem reports too little of material 2; nothing has been
                    // deducted or granted at this point.
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Same cost as StoneToGold, 100 of material 2, but it pays 25 gems instead of gold.
            case UseType.StoneToGem:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 100))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 100);
                    // For example 10 gems become 35; UpdateGem on the next line runs after the
                    // addition, so it sees the new total.
                    PlayerData.Instance.MyGem += 25;
                    UIManager.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                    // As with the gold message, the +25 in the text is a literal that must match
                    // the amount added above.
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("[FF0079]+25 Gem");
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Unit purchases grant an item to the UnitInventory instead of currency. Unlike the
            // currency cases they show no success text, only the purchase sound. This one costs
            // 8000 of material 2.
            case UseType.StoneUnit1:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 8000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 8000);
                    // Only the first argument differs between unit cases: 500 to 503 for material
                    // 2 and 600 to 606 for material 4. The remaining arguments 0, "NormalTower"
                    // and 0 are passed unchanged in every case.
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(500,0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Same price as StoneUnit1, 8000 of material 2, granting item 501.
            case UseType.StoneUnit2:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 8000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 8000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(501, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // StoneUnit3 and StoneUnit4 cost more, 12000 of material 2 each, for items 502 and
            // 503.
            case UseType.StoneUnit3:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 12000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 12000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(502,0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // StoneUnit4 is declared after the gem units in the enum but is handled here with the
            // other stone purchases; the order of cases in a switch does not affect which branch
            // runs.
            case UseType.StoneUnit4:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(2, 12000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(2, 12000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(503, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Every GemUnit case costs 3000 of material 4, a different material from the stone
            // cases. The seven cases differ only in the item granted, 600 through 606.
            case UseType.GemUnit1:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(600,0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Item 601, at the same price and with the same failure path as GemUnit1.
            case UseType.GemUnit2:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(601, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Item 602, again for 3000 of material 4.
            case UseType.GemUnit3:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(602,0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Item 603, again for 3000 of material 4.
            case UseType.GemUnit4:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(603, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Item 604, again for 3000 of material 4.
            case UseType.GemUnit5:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(604, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // Item 605, again for 3000 of material 4.
            case UseType.GemUnit6:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(605, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
            // GemUnit7 is the last enum member and grants item 606, continuing the numbering of
            // GemUnit1 to GemUnit6.
            case UseType.GemUnit7:
                if (UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseableItem(4, 3000))
                {
                    UIManager.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem(4, 3000);
                    UIManager.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(606, 0, "NormalTower",0);
                    SoundManager.Instance.PlaySound("ItemPerchase");
                }
                else
                {
                    // The failure branch is identical in every case, so any change to the shortage
                    // message or its sound has to be repeated in each of them.
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("재료가 부족합니다.");
                    SoundManager.Instance.PlaySound("ErrorSound");
                }
                break;
        }
    }

    /// <summary>
    /// Runs base.Awake first, then writes a fixed tooltip for unit purchases only. Each unit case
    /// needs a child named ToolTip that carries a ToolTipObject; transform.Find returns null when
    /// that child is missing, and the GetComponent call on the result then throws. StoneToGold and
    /// StoneToGem have no case here, so they need no such child.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        switch (_type)
        {
            case UseType.StoneUnit1:
                // The tooltip is a literal with inline color prefixes and newline escapes. Its
                // stats are not read from any unit data here, so they must be edited by hand if a
                // unit changes.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [3FA5FD]수 \n[FFFFFF]종족 : 동물 \n[FFFFFF]공격력 : 400 \n공격 속도 : 1.2 \n사거리 : 50 \n치명타 확률 : 5 \n치명타 피해량 : 1.3 \n\n[FFC300]기본공격정보[FFFFFF] : 적에게 [FA5882]185[FFFFFF]%데미지의 연쇄 공격 (최대4명) \n\n[3FA5FD][사실은 행운의 상징] [FFFFFF]모든 물 속성 유닛 공격 속도 [FA5882]15[FFFFFF]% 증가";
                break;
            case UseType.StoneUnit2:
                // Same layout as StoneUnit1: attribute, race, stats, attack info, then a bonus
                // line.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [2BA62F]풀 \n[FFFFFF]종족 : 없음 \n[FFFFFF]공격력 : 50 \n공격 속도 : 1 \n사거리 : 50 \n치명타 확률 : 5 \n치명타 피해량 : 1.3 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]330[FFFFFF]%의 데미지 공격 적중시 [FA5882]1500 + 50[FFFFFF]%의 추가데미지 \n\n[2BA62F][사과맛 슬라임] [FFFFFF]모든 풀 속성 유닛 공격 속도 [FA5882]15[FFFFFF]% 증가";
                break;
            case UseType.StoneUnit3:
                // Same layout again, with its own bonus line at the end.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [FF005A]불 \n[FFFFFF]종족 : 없음 \n[FFFFFF]공격력 : 440 \n공격 속도 : 1 \n사거리 : 60 \n치명타 확률 : 5 \n치명타 피해량 : 1.3 \n\n[FFC300]기본공격정보[FFFFFF] : 범위내의 적에게 [FA5882]160[FFFFFF]%의 데미지 (최대 5명)\n\n[FF005A][거대한 지렁이] [FFFFFF]모든 유닛 치명타 확률 [FA5882]8[FFFFFF]% 증가";
                break;
            case UseType.StoneUnit4:
                // StoneUnit4's text stops after the attack info and has no bonus line, unlike the
                // other stone units.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [FCFF00]빛 \n[FFFFFF]종족 : 천사 \n[FFFFFF]공격력 : 200 \n공격 속도 : 1.2 \n사거리 : 45 \n치명타 확률 : 10 \n치명타 피해량 : 1.3 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]360[FFFFFF]%의 데미지";
                break;
            case UseType.GemUnit1:
                // Each gem unit text ends with the same [FF0000]-prefixed closing line, shared by
                // all seven gem units.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [A613DB]암 \n[FFFFFF]종족 : 드래곤 \n[FFFFFF]공격력 : 1200 \n공격 속도 : 1.3 \n사거리 : 50 \n치명타 확률 : 15 \n치명타 피해량 : 1.5 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]85*5[FFFFFF]%의 데미지\n\n[00FF02][윈드 포스] [FFFFFF]모든 유닛 공격 속도 [FA5882]30[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit2:
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [A613DB]암 \n[FFFFFF]종족 : 언데드 \n[FFFFFF]공격력 : 1500 \n공격 속도 : 1.2 \n사거리 : 60 \n치명타 확률 : 15 \n치명타 피해량 : 1.5 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]430[FFFFFF]%의 데미지\n\n[BC00FF][금단의 주술] [FFFFFF]모든 언데드 종족 데미지 [FA5882]35[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit3:
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [FFFFFF]무 \n[FFFFFF]종족 : 전사 \n[FFFFFF]공격력 : 1650 \n공격 속도 : 1.2 \n사거리 : 60 \n치명타 확률 : 15 \n치명타 피해량 : 1.6 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]270[FFFFFF]%의 데미지 \n공격 적중시 [FA5882]160[FFFFFF]%의 추가데미지\n\n[질 수 없는 이유] 모든 전사족 데미지 [FA5882]25[FFFFFF]% \n공격속도 [FA5882]15[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit4:
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [3FA5FD]물 \n[FFFFFF]종족 : 마법사 \n[FFFFFF]공격력 : 950 \n공격 속도 : 1.2 \n사거리 : 60 \n치명타 확률 : 15 \n치명타 피해량 : 1.5 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]85*5[FFFFFF]%의 데미지 2초간 적의 이동속도 30% 감소\n\n[3FA5FD][아이스 엘리멘탈] [FFFFFF]모든 물속성 유닛 데미지 [FA5882]25[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit5:
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [FF005A]불 \n[FFFFFF]종족 : 없음 \n[FFFFFF]공격력 : 2500 \n공격 속도 : 1.1 \n사거리 : 50 \n치명타 확률 : 10 \n치명타 피해량 : 1.6 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]500[FFFFFF]%의 데미지 \n\n[FF005A][마그 마그] [FFFFFF]모든 불속성 유닛 공격속도 [FA5882]30[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit6:
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [FCFF00]빛 \n[FFFFFF]종족 : 천사 \n[FFFFFF]공격력 : 1000 \n공격 속도 : 1.4 \n사거리 : 50 \n치명타 확률 : 15 \n치명타 피해량 : 1.5 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]400[FFFFFF]%의 데미지 \n\n[A9E2F3][성역의 문지기] [FFFFFF]모든 천사족 데미지 [FA5882]40[FFFFFF]% 증가\n\n[FF0000]중복 설치 불가 유닛";
                break;
            case UseType.GemUnit7:
                // Like the others, this assignment replaces whatever text the ToolTipObject held
                // before Awake ran.
                transform.Find("ToolTip").GetComponent<ToolTipObject>().Text = "[FFFFFF]속성 : [2BA62F]풀 \n[FFFFFF]종족 : 식물 \n[FFFFFF]공격력 : 950 \n공격 속도 : 1.2 \n사거리 : 60 \n치명타 확률 : 15 \n치명타 피해량 : 1.5 \n\n[FFC300]기본공격정보[FFFFFF] : 1개의 적에게 [FA5882]400[FFFFFF]%의 데미지 공격시 5% 확률로 1.5초간 스턴 \n\n[2BA62F][위그드라실] [FFFFFF]필드위의 풀속성인 식물족 유닛 1마리당 모든 풀속성 데미지 [FA5882]5[FFFFFF]% 증가 (최대 30%)\n\n[FF0000]중복 설치 불가 유닛";
                break;
        }
    }
}
