/*
 * Runs one row of an upgrade shop. Each instance is bound to a single Elements kind. It prices
 * that kind's next level from the player's current level in the PlayerData singleton and writes a
 * description and the price into two UILabels. UpdateItem only reads PlayerData and fills the
 * labels. UpgradeItem, reached through OnClick, checks the level cap and the balance, deducts gold
 * or gems, raises the level by one, refreshes the currency and status UIs, saves, and plays a
 * sound. Both methods compute cost and cap with the same per-kind formulas, so those formulas must
 * change together or the shown price will differ from the charged one.
 */
using UnityEngine;
using System;

public class StatusItem : BaseUI
{
    /// <summary>
    /// Kinds of upgrade a row can sell. The eleven from Dmg to Non are paid in gold with
    /// exponential prices. The seven from GoldPlus to InventoryCnt are paid in gems with linear
    /// prices. Unity serializes the selected value as its integer, so inserting or reordering
    /// members changes which kind existing scenes and prefabs point at.
    /// </summary>
    enum Elements
    {
        Dmg,
        Spd,
        Range,
        CriPer,
        CriDmg,
        Fire,
        Water,
        Leaf,
        Light,
        Dark,
        Non,
		GoldPlus,
		HpPlus,
		EnergyPlus,
		RepeatCnt,
        GemDmg,
        GemCriDmg,
        InventoryCnt
    }

    /// <summary>
    /// Chosen per instance in the inspector. Every switch in this class branches on it, and it
    /// decides which PlayerData level is read, priced and raised.
    /// </summary>
    [SerializeField] private Elements _eleType = Elements.Dmg;

    /// <summary>
    /// Found by child path in Awake, or lazily in UpdateItem. Transform.Find returns null for a
    /// missing child, so the chained lookups throw if the hierarchy lacks "Main/Label - Explan" or
    /// "Main/Btn/Label - Cost".
    /// </summary>
    private UILabel _explanLabel;
    private UILabel _costLabel;
    private float _startCostValue;
    private float _upgradeValue;

    /// <summary>
    /// Each click attempts exactly one level purchase. There is no repeat or bulk buy.
    /// </summary>
    private void OnClick()
    {
        UpgradeItem();
    }

    /// <summary>
    /// The base Awake runs first, then the labels are cached, and then UpdateItem fills them so the
    /// row shows the current level and price as soon as it wakes.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        _explanLabel = transform.Find("Main").Find("Label - Explan").GetComponent<UILabel>();
        _costLabel = transform.Find("Main").Find("Btn").Find("Label - Cost").GetComponent<UILabel>();

        UpdateItem();
    }

    /// <summary>
    /// Works in two phases. The first switch reads the current level, the cap and the price for
    /// _eleType without changing anything. The checks and the second switch then spend and raise
    /// the level only if the purchase passes. On any failure PlayerData is left untouched and only
    /// a message and an error sound are produced.
    /// </summary>
    void UpgradeItem()
    {
        ulong cost = 0;

        int MaxLV = 0;
        int CurLv = 0;

        // Stays true for the gold-paid kinds. Only the seven gem-paid cases clear it, which routes
        // the purchase to the gem branch below.
        bool boolSpentGoldOrGem = true;

        switch (_eleType)
        {
            case Elements.Dmg:
                // The price grows by 3% per level and is truncated to a whole number. At level 0
                // it costs 5000. At level 10 it costs 5000 × 1.03^10 ≈ 6719.58, which becomes
                // 6719. Near level 599 it is about 2.4e11, well past int's range, which the ulong
                // holds.
                cost = (ulong)((5000.0f) * Mathf.Pow(1.03f, Singleton<PlayerData>.Instance.MyStatDmg));
                MaxLV = 600;
                CurLv = Singleton<PlayerData>.Instance.MyStatDmg;
                break;
            case Elements.Spd:
                cost = (ulong)((20000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatSpd));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatSpd;
                break;
            case Elements.Range:
                cost = (ulong)((30000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatRange));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatRange;
                break;
            case Elements.CriPer:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.04f, Singleton<PlayerData>.Instance.MyStatCriPer));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatCriPer;
                break;
            case Elements.CriDmg:
                cost = (ulong)((30000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatCriDmg));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatCriDmg;
                break;
            case Elements.Fire:
                // The five elemental kinds share the same base of 50000 and growth of 4.5% per
                // level. At level 10 the price is 50000 × 1.045^10 ≈ 77648.
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleFire));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleFire;
                break;
            case Elements.Water:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleWater));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleWater;
                break;
            case Elements.Leaf:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleLeaf));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleLeaf;
                break;
            case Elements.Light:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleLight));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleLight;
                break;
            case Elements.Dark:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleDark));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleDark;
                break;
            case Elements.Non:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleNon));
                MaxLV = 300;
                CurLv = Singleton<PlayerData>.Instance.MyStatEleNon;
                break;
			case Elements.GoldPlus:
				// Gem prices rise linearly. For example, at GoldPlus level 4 the price is 50 + 4 ×
				// 5 = 70 gems.
				cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusGold * 5);
				MaxLV = 100;
				CurLv = Singleton<PlayerData>.Instance.MyPlusGold;
				boolSpentGoldOrGem = false;
				break;
			case Elements.HpPlus:
				cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusHp * 5);
				// Life is refilled only when the purchase goes through, in the gem branch below.
				MaxLV = 75;
				CurLv = Singleton<PlayerData>.Instance.MyPlusHp;
				boolSpentGoldOrGem = false;
				break;
			case Elements.EnergyPlus:
				// EnergyPlus has a steeper line than the other gem kinds. At level 3 it costs 200
				// + 3 × 20 = 260 gems.
				cost = (ulong)(200 + Singleton<PlayerData>.Instance.MyPlusEnergy * 20);
				MaxLV = 70;
				CurLv = Singleton<PlayerData>.Instance.MyPlusEnergy;
				boolSpentGoldOrGem = false;
				break;
			case Elements.RepeatCnt:
				cost = (ulong)(150 + Singleton<PlayerData>.Instance.MyPlusRepeatCnt * 15);
				MaxLV = 15;
				CurLv = Singleton<PlayerData>.Instance.MyPlusRepeatCnt;
				boolSpentGoldOrGem = false;
				break;
            case Elements.GemDmg:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyGemDmg * 5);
                MaxLV = 100;
                CurLv = Singleton<PlayerData>.Instance.MyGemDmg;
                boolSpentGoldOrGem = false;
                break;
            case Elements.GemCriDmg:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyGemCriDmg * 5);
                MaxLV = 100;
                CurLv = Singleton<PlayerData>.Instance.MyGemCriDmg;
                boolSpentGoldOrGem = false;
                break;
            case Elements.InventoryCnt:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusInventoryCnt * 5);
                MaxLV = 90;
                CurLv = Singleton<PlayerData>.Instance.MyPlusInventoryCnt;
                boolSpentGoldOrGem = false;
                break;
        }

        // Equivalent to CurLv ≥ MaxLV, so buying is allowed up to and including the purchase that
        // reaches the cap. With RepeatCnt at 14 of 15, one more buy is allowed. At 15, the
        // max-level message is shown. If _eleType matched no case, MaxLV stays 0 and CurLv stays
        // 0, so this message is shown as well.
        if (MaxLV < CurLv + 1)
        {
            UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("최대레벨 입니다.");
        }
        else
        {
            if(boolSpentGoldOrGem) // 골드소모
            {
                // Both sides are ulong, so the comparison needs no cast. When the balance equals
                // the price exactly, the purchase succeeds and leaves zero gold.
                if (Singleton<PlayerData>.Instance.MyGold >= cost) // 업그레이드 가능
                {
                    // 골드 - 비용, 강화률, UI업데이트 선행
                    Singleton<PlayerData>.Instance.MyGold -= cost;
                    // The gold display is refreshed right after the deduction and before the level
                    // changes. The two updates are not atomic, so everything between the deduction
                    // and SaveStatus must not throw.
                    UIManager.Instance.ExportUI("GoldUI").GetComponent<CurrentGoldUI>().UpdateGold();

                    // Only the eleven gold kinds have cases here. A gem kind can never reach this
                    // switch because its flag is false.
                    switch (_eleType)
                    {
                        case Elements.Dmg:
                            Singleton<PlayerData>.Instance.MyStatDmg += 1;
                            break;
                        case Elements.Spd:
                            Singleton<PlayerData>.Instance.MyStatSpd += 1;
                            break;
                        case Elements.Range:
                            Singleton<PlayerData>.Instance.MyStatRange += 1;
                            break;
                        case Elements.CriPer:
                            Singleton<PlayerData>.Instance.MyStatCriPer += 1;
                            break;
                        case Elements.CriDmg:
                            Singleton<PlayerData>.Instance.MyStatCriDmg += 1;
                            break;
                        case Elements.Fire:
                            Singleton<PlayerData>.Instance.MyStatEleFire += 1;
                            break;
                        case Elements.Water:
                            Singleton<PlayerData>.Instance.MyStatEleWater += 1;
                            break;
                        case Elements.Leaf:
                            Singleton<PlayerData>.Instance.MyStatEleLeaf += 1;
                            break;
                        case Elements.Light:
                            Singleton<PlayerData>.Instance.MyStatEleLight += 1;
                            break;
                        case Elements.Dark:
                            Singleton<PlayerData>.Instance.MyStatEleDark += 1;
                            break;
                        case Elements.Non:
                            Singleton<PlayerData>.Instance.MyStatEleNon += 1;
                            break;
                    }
                    // UpgradeItem never calls UpdateItem itself, so this row's cost label shows
                    // the new price only if that refresh happens through UpdateStatusWindow or
                    // another caller.
                    UIManager.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                    // Saving comes after both the currency deduction and the level increment, so
                    // the stored state holds both changes together.
                    Singleton<PlayerData>.Instance.SaveStatus();
                    Singleton<SoundManager>.Instance.PlaySound("AbilityUp");

                }
                else // 골드 부족
                {
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("골드가 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }

            }
            else //잼소모
            {
                // The price is cast to int to match the gem balance. The largest gem price
                // reachable under these caps is 200 + 69 × 20 = 1580, which fits easily.
                if(Singleton<PlayerData>.Instance.MyGem >= (int)cost) //업그레이드 가능
                {
                    Singleton<PlayerData>.Instance.MyGem -= (int)cost;
                    // This mirrors the gold branch: the gem display is refreshed before the level
                    // is raised.
                    UIManager.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();

                    switch (_eleType)
                    {
                        case Elements.GoldPlus:
                            Singleton<PlayerData>.Instance.MyPlusGold += 1;
                            break;
						case Elements.HpPlus:
							Singleton<PlayerData>.Instance.MyPlusHp += 1;
						// After MyPlusHp rises, the MyHP display is refreshed. Life on the
						// PlayerHp object is then set to that component's MaxLife, and MyHP is
						// refreshed again so it shows the refilled value.
						UIManager.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().UpdateHP();
						UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().CurrentLife = UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().MaxLife;
						UIManager.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().UpdateHP();
							break;
						case Elements.EnergyPlus:
							Singleton<PlayerData>.Instance.MyPlusEnergy += 1;
						UIManager.Instance.ExportUI("MyEnergy").GetComponent<MyEnergy>().UpdateMyEnergy();
						// The coroutine is started by its string name on the MyEnergy component,
						// so renaming that method breaks this at run time rather than at compile
						// time.
						UIManager.Instance.ExportUI("MyEnergy").GetComponent<MyEnergy>().StartCoroutine("ChargeMyEnergy2");
							break;
						case Elements.RepeatCnt:
							Singleton<PlayerData>.Instance.MyPlusRepeatCnt += 1;
							break;
                        case Elements.GemDmg:
                            Singleton<PlayerData>.Instance.MyGemDmg += 1;
                            break;
                        case Elements.GemCriDmg:
                            Singleton<PlayerData>.Instance.MyGemCriDmg += 1;
                            break;
                        case Elements.InventoryCnt:
                            Singleton<PlayerData>.Instance.MyPlusInventoryCnt += 1;
                            break;
                    }
                    // This is the same refresh, save and sound sequence as the gold branch, run
                    // only after a successful gem purchase.
                    UIManager.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                    Singleton<PlayerData>.Instance.SaveStatus();
                    Singleton<SoundManager>.Instance.PlaySound("AbilityUp");

                }
                else // 잼 부족
                {
                    // An insufficient balance only shows a message and plays a sound. No currency
                    // or level changes.
                    UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("잼이 부족합니다.");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorSound");
                }
            }

        }
    }

    /// <summary>
    /// Rebuilds both labels from the current PlayerData values. It reads state but never changes
    /// it, so it can be called as often as needed, for example after any purchase.
    /// </summary>
    public void UpdateItem()
    {
        // This lets UpdateItem work when it is called before Awake has run, such as on an object
        // that has not yet been activated.
        if(_explanLabel == null || _costLabel == null)
        {
            _explanLabel = transform.Find("Main").Find("Label - Explan").GetComponent<UILabel>();
            _costLabel = transform.Find("Main").Find("Btn").Find("Label - Cost").GetComponent<UILabel>();
        }

        float per = 0;
        string strTitle = string.Empty;
        string strExplan = string.Empty;
        string strPer = string.Empty;
        string strMax = string.Empty;

        ulong cost = 0;

        int maxLevel = 0;

        // Must mirror the price and cap formulas in UpgradeItem case by case. For example, both
        // compute the Dmg cost at level 10 as 6719.
        switch (_eleType)
        {
            case Elements.Dmg:
                cost = (ulong)((5000.0f) * Mathf.Pow(1.03f, Singleton<PlayerData>.Instance.MyStatDmg));
                maxLevel = 600;
                break;
            case Elements.Spd:
                cost = (ulong)((20000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatSpd));
                maxLevel = 300;
                break;
            case Elements.Range:
                cost = (ulong)((30000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatRange));
                maxLevel = 300;
                break;
            case Elements.CriPer:
                cost =(ulong)((50000.0f) * Mathf.Pow(1.04f, Singleton<PlayerData>.Instance.MyStatCriPer));
                maxLevel = 300;
                break;
            case Elements.CriDmg:
                cost = (ulong)((30000.0f) * Mathf.Pow(1.035f, Singleton<PlayerData>.Instance.MyStatCriDmg));
                maxLevel = 300;
                break;
            case Elements.Fire:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleFire));
                maxLevel = 300;
                break;
            case Elements.Water:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleWater));
                maxLevel = 300;
                break;
            case Elements.Leaf:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleLeaf));
                maxLevel = 300;
                break;
            case Elements.Light:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleLight));
                maxLevel = 300;
                break;
            case Elements.Dark:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleDark));
                maxLevel = 300;
                break;
            case Elements.Non:
                cost = (ulong)((50000.0f) * Mathf.Pow(1.045f, Singleton<PlayerData>.Instance.MyStatEleNon));
                maxLevel = 300;
                break;
			case Elements.GoldPlus:
				cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusGold * 5);
				maxLevel = 100;
				break;
			case Elements.HpPlus:
				cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusHp * 5);
				maxLevel = 75;
				break;
			case Elements.EnergyPlus:
				cost = (ulong)(200 + Singleton<PlayerData>.Instance.MyPlusEnergy * 20);
				maxLevel = 70;
				break;
			case Elements.RepeatCnt:
				cost = (ulong)(150 + Singleton<PlayerData>.Instance.MyPlusRepeatCnt * 15);
				maxLevel = 15;
				break;
            case Elements.GemDmg:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyGemDmg * 5);
                maxLevel = 100;
                break;
            case Elements.GemCriDmg:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyGemCriDmg * 5);
                maxLevel = 100;
                break;
            case Elements.InventoryCnt:
                cost = (ulong)(50 + Singleton<PlayerData>.Instance.MyPlusInventoryCnt * 5);
                maxLevel = 90;
                break;
        }

        // Builds the text in parts. The bracketed six-digit hex codes are UILabel colour tags, and
        // [FFFFFF] switches back to white. per is the total bonus shown, equal to the level times
        // the per-level step. For example, Dmg at level 12 gives 12 × 0.5 = 6, shown as "+6%".
        switch (_eleType)
        {
            case Elements.Dmg:
                per = Singleton<PlayerData>.Instance.MyStatDmg * 0.5f;
                strTitle = "모든 유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatDmg;
                strPer = "\n(레벨당 + 0.5%) (+" + per + "%)";
                // "N0" prints the whole number with group separators and no decimals. For example,
                // 6719 becomes "6,719" under a culture that uses commas.
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Spd:
                per = Singleton<PlayerData>.Instance.MyStatSpd * 0.0025f;
                strTitle = "모든 유닛";
                strExplan = "\n[FBFF00]공격 속도 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatSpd;
                // Rounds to four decimals to remove float noise. Level 7 gives 7 × 0.0025 =
                // 0.0175, then Round(175.0) × 0.0001 = 0.0175.
                strPer = "\n(레벨당 + 0.0025) (+" + (Mathf.Round(per * 10000f) * 0.0001) + ")";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Range:
                per = Singleton<PlayerData>.Instance.MyStatRange * 0.1f;
                strTitle = "모든 유닛";
                strExplan = "\n[00FF41]사거리 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatRange;
                strPer = "\n(레벨당 + 0.1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.CriPer:
                per = Singleton<PlayerData>.Instance.MyStatCriPer * 0.1f;
                strTitle = "모든 유닛";
                strExplan = "\n[FB00FF]치명타 확률 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatCriPer;
                strPer = "\n(레벨당 + 0.1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.CriDmg:
                per = Singleton<PlayerData>.Instance.MyStatCriDmg * 0.5f;
                strTitle = "모든 유닛";
                strExplan = "\n[8700FF]치명타 피해량 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatCriDmg;
                strPer = "\n(레벨당 + 0.5%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Fire:
                // For the elemental kinds, the bonus is 1% per level, so per is simply the level.
                // Level 3 shows "+3%".
                per = Singleton<PlayerData>.Instance.MyStatEleFire;
                strTitle = "[FF005A]화속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleFire;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Water:
                per = Singleton<PlayerData>.Instance.MyStatEleWater;
                strTitle = "[3FA5FD]수속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleWater;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Leaf:
                per = Singleton<PlayerData>.Instance.MyStatEleLeaf;
                strTitle = "[2BA62F]풀속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleLeaf;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Light:
                per = Singleton<PlayerData>.Instance.MyStatEleLight;
                strTitle = "[FCFF00]빛속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleLight;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Dark:
                per = Singleton<PlayerData>.Instance.MyStatEleDark;
                strTitle = "[A613DB]암속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleDark;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.Non:
                per = Singleton<PlayerData>.Instance.MyStatEleNon;
                strTitle = "[FFFFFF]무속성 [FFFFFF]유닛";
                strExplan = "\n[D42A2E]공격력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyStatEleNon;
                strPer = "\n(레벨당 + 1%) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
			case Elements.GoldPlus:
				per = Singleton<PlayerData>.Instance.MyPlusGold;
				// The gem kinds have no title, and their explanation has no leading newline, so
				// their label starts directly with the explanation line. The gold kinds start with
				// a title line instead.
				strTitle = string.Empty;
				strExplan = "[D42A2E]골드 획득량 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyPlusGold;
				strPer = "\n(레벨당 + 1%) (+" + per + "%)";
				_costLabel.text = cost.ToString("N0");
				break;
			case Elements.HpPlus:
				per = Singleton<PlayerData>.Instance.MyPlusHp;
				strTitle = string.Empty;
				strExplan = "[D42A2E]최대 체력 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyPlusHp;
				strPer = "\n(레벨당 + 1) (+" + per + ")";
				_costLabel.text = cost.ToString("N0");
				break;
			case Elements.EnergyPlus:
				per = Singleton<PlayerData>.Instance.MyPlusEnergy;
				strTitle = string.Empty;
				strExplan = "[D42A2E]최대 스테미너 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyPlusEnergy;
				strPer = "\n(레벨당 + 1) (+" + per + ")";
				_costLabel.text = cost.ToString("N0");
				break;
			case Elements.RepeatCnt:
				per = Singleton<PlayerData>.Instance.MyPlusRepeatCnt;
				strTitle = string.Empty;
				strExplan = "[D42A2E]최대 반복 횟수 증가 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyPlusRepeatCnt;
				strPer = "\n(레벨당 + 1) (+" + per + ")";
				_costLabel.text = cost.ToString("N0");
				break;
            case Elements.GemDmg:
                per = Singleton<PlayerData>.Instance.MyGemDmg;
                strTitle = string.Empty;
                strExplan = "[D42A2E]공격력 증가(복리적용) [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyGemDmg;
                // Although the per-level step in the text reads "+ 1", the running total for this
                // kind is shown as a percentage.
                strPer = "\n(레벨당 + 1) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.GemCriDmg:
                per = Singleton<PlayerData>.Instance.MyGemCriDmg;
                strTitle = string.Empty;
                strExplan = "[8700FF]치명타 피해량 증가(복리적용) [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyGemCriDmg;
                strPer = "\n(레벨당 + 1) (+" + per + "%)";
                _costLabel.text = cost.ToString("N0");
                break;
            case Elements.InventoryCnt:
                per = Singleton<PlayerData>.Instance.MyPlusInventoryCnt;
                strTitle = string.Empty;
                strExplan = "[8700FF]유닛 인벤토리 1칸 확장 [FFFFFF]LV " + Singleton<PlayerData>.Instance.MyPlusInventoryCnt;
                strPer = "\n(레벨당 + 1) (+" + per + ")";
                _costLabel.text = cost.ToString("N0");
                break;
        }

        // maxLevel comes from the first switch, so the cap shown always matches the one
        // UpgradeItem enforces. A kind with no case would show a cap of 0 and leave the cost
        // label's previous text in place.
        strMax = "\n[D42A2E]최대레벨 : " + maxLevel;

        // The whole description is written in one assignment. For Fire at level 3, the label shows
        // the coloured title, then the LV 3 line, then "(+3%)", then the max level of 300, with
        // each part on its own line.
        _explanLabel.text = strTitle + strExplan + strPer + strMax;
    }

    /// <summary>
    /// Assigns a fixed 1000 to _startCostValue. The upgradeValue argument and every case of the
    /// switch leave the rest of the state unchanged.
    /// </summary>
    public void InitStatusItem(float upgradeValue)
    {
        _startCostValue = 1000.0f;

        switch (_eleType)
        {
            case Elements.Dmg:
                break;
            case Elements.Spd:
                break;
            case Elements.Range:
                break;
            case Elements.CriPer:
                break;
            case Elements.CriDmg:
                break;
        }
    }
}
