/*
 * A two-tab stat window that shows the player's stat bonuses and applies them to the towers
 * currently placed. Awake looks up child objects by fixed hierarchy names, fills parallel lists
 * indexed by useType, and opens the Atk tab. Start then hides the window, and Escape closes it
 * through UIManager while it is shown. SelectType swaps which panel, button and stat group are
 * visible. UpdateStatusWindow reads PlayerData, writes the label text, refreshes the gold display,
 * and pushes matching stat changes onto every tower in TowerManager.SettingTower.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusWindow : BaseUI
{
    /// <summary>
    /// Tab last chosen in SelectType.
    /// </summary>
    private useType _type;
    /// <summary>
    /// Keyed "Atk" and "Etc"; Awake fills these with 11 and 6 StatusItem components read from each
    /// panel's ItemTable.
    /// </summary>
    private Dictionary<string, List<StatusItem>> _itemDic = new Dictionary<string, List<StatusItem>>();
    //panel들을 담을 리스트
    private List<GameObject> _panelList = new List<GameObject>();
    //Btn들을 담을 리스트
    private List<StatusBtn> _btnList = new List<StatusBtn>();
    //Stat들을 담을 리스트
    private List<GameObject> _statList = new List<GameObject>();
    //ItemTable들을 담을 리스트
    private List<Transform> _itemTableList = new List<Transform>();

    private UILabel _atkDmgLabel;
    private UILabel _atkSpdLabel;
    private UILabel _atkRangeLabel;
    private UILabel _atkCriPerLabel;
    private UILabel _atkCriDmgLabel;
    private UILabel _eleFireLabel;
    private UILabel _eleWaterLabel;
    private UILabel _eleLeafLabel;
    private UILabel _eleLightLabel;
    private UILabel _eleDarkLabel;
    private UILabel _eleNonLabel;

    private UILabel _plusGoldLabel;
    private UILabel _plusHpLabel;
    private UILabel _plusEnergyLabel;
    private UILabel _plusRepeatCntLabel;
    private UILabel _plusInventoryCntLabel;
    private UILabel _gemDmgLabel;
    private UILabel _gemCriDmgLabel;
    
    private PlayerData _playerData;

    protected override void Awake()
    {
        base.Awake();
        // Add order matters: element 0 of each list must be the Atk object and element 1 the Etc
        // object, because they are read by (int)useType.
        _panelList.Add(transform.Find("Panel").gameObject);
        _panelList.Add(transform.Find("Panel2").gameObject);
        _btnList.Add(transform.Find("BtnGroup").Find("AttackBtn").GetComponent<StatusBtn>());
        _btnList.Add(transform.Find("BtnGroup").Find("EtcBtn").GetComponent<StatusBtn>());
        _itemTableList.Add(transform.Find("Panel").Find("ItemTable"));
        _itemTableList.Add(transform.Find("Panel2").Find("ItemTable"));
        // Dictionary.Add throws on a duplicate key, so these two keys must be added only once.
        _itemDic.Add("Atk", new List<StatusItem>());
        _itemDic.Add("Etc", new List<StatusItem>());
        _statList.Add(transform.Find("Stat").gameObject);
        _statList.Add(transform.Find("EtcStat").gameObject);
        //각 스탯 라벨
        for(int i = 0; i<11; i++)
            _itemDic["Atk"].Add(_itemTableList[(int)useType.Atk].Find("StatusItem" + i).GetComponent<StatusItem>());
        // Items are found as StatusItem0..StatusItemN under each ItemTable. A missing child makes
        // Transform.Find return null, and GetComponent on that null throws.
        for (int i = 0; i < 6; i++ )
            _itemDic["Etc"].Add(_itemTableList[(int)useType.Etc].Find("StatusItem" + i).GetComponent<StatusItem>());

        // Every label is found by its exact child names, so renaming a node in the prefab breaks
        // these lookups in Awake.
        _atkDmgLabel = transform.Find("Stat").Find("ATK").Find("Label - Value").GetComponent<UILabel>();
        _atkSpdLabel = transform.Find("Stat").Find("ATK Speed").Find("Label - Value").GetComponent<UILabel>();
        _atkRangeLabel = transform.Find("Stat").Find("Range").Find("Label - Value").GetComponent<UILabel>();
        _atkCriPerLabel = transform.Find("Stat").Find("Critical").Find("Label - Value").GetComponent<UILabel>();
        _atkCriDmgLabel = transform.Find("Stat").Find("Critical Damage").Find("Label - Value").GetComponent<UILabel>();
        _eleFireLabel = transform.Find("Stat").transform.Find("Element").Find("Fire Element").Find("Label - Value").GetComponent<UILabel>();
        _eleWaterLabel = transform.Find("Stat").transform.Find("Element").Find("Water Element").Find("Label - Value").GetComponent<UILabel>();
        _eleLeafLabel = transform.Find("Stat").transform.Find("Element").Find("Leaf Element").Find("Label - Value").GetComponent<UILabel>();
        _eleLightLabel = transform.Find("Stat").transform.Find("Element").Find("Light Element").Find("Label - Value").GetComponent<UILabel>();
        _eleDarkLabel = transform.Find("Stat").transform.Find("Element").Find("Dark Element").Find("Label - Value").GetComponent<UILabel>();
        _eleNonLabel = transform.Find("Stat").transform.Find("Element").Find("Non Element").Find("Label - Value").GetComponent<UILabel>();

        _plusGoldLabel = transform.Find("EtcStat").transform.Find("PlusGold").Find("Label - Value").GetComponent<UILabel>();
        _plusHpLabel = transform.Find("EtcStat").transform.Find("PlusHp").Find("Label - Value").GetComponent<UILabel>();
        _plusRepeatCntLabel = transform.Find("EtcStat").transform.Find("PlusRepeatCnt").Find("Label - Value").GetComponent<UILabel>();
        _plusInventoryCntLabel = transform.Find("EtcStat").transform.Find("PlusInventoryCnt").Find("Label - Value").GetComponent<UILabel>();
        _gemDmgLabel = transform.Find("EtcStat").transform.Find("ATK").Find("Label - Value").GetComponent<UILabel>();
        _gemCriDmgLabel = transform.Find("EtcStat").transform.Find("Critical Damage").Find("Label - Value").GetComponent<UILabel>();
        
        // Cached once; UpdateStatusWindow reads every stat from this instance.
        _playerData = Singleton<PlayerData>.Instance;
        // Opens on the Atk tab and already refreshes every StatusItem during Awake.
        SelectType("Atk");
    }

    private void Start()
    {
        // Start runs after Awake, so the lookups above happen while the object is still active.
        // The window is then hidden until something activates it.
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Update only runs while the window is active, so Escape closes it only when it is shown.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<SoundManager>.Instance.PlaySound("ClickSound");
            Singleton<UIManager>.Instance.DeActivePopUp("StatusWindow");
        }
    }



    /// <summary>
    /// A string other than "Atk" or "Etc" matches no case, so the tabs stay as they were, but the
    /// items are still refreshed.
    /// </summary>
    public void SelectType(string type)
    {
        switch (type)
        {
            case "Atk":
                _type = useType.Atk;
                _panelList[(int)useType.Atk].SetActive(true);
                _btnList[(int)useType.Atk].UpdateBtn(true);
                _statList[(int)useType.Atk].SetActive(true);
                _panelList[(int)useType.Etc].SetActive(false);
                _btnList[(int)useType.Etc].UpdateBtn(false);
                _statList[(int)useType.Etc].SetActive(false);
                break;
            case "Etc":
                _type = useType.Etc;
                _panelList[(int)useType.Atk].SetActive(false);
                _btnList[(int)useType.Atk].UpdateBtn(false);
                _statList[(int)useType.Atk].SetActive(false);
                _panelList[(int)useType.Etc].SetActive(true);
                _btnList[(int)useType.Etc].UpdateBtn(true);
                _statList[(int)useType.Etc].SetActive(true);
                break;
        }
        UpdateItem();  
    }

    //아이템 상태 업데이트
    public void UpdateItem()
    {
        // Refreshes the items of both tabs, not only the visible one.
        foreach (KeyValuePair<string, List<StatusItem>> e in _itemDic)
        {
            foreach (StatusItem s in e.Value)
            {
                s.UpdateItem();
            }
        }
    }

    public void UpdateStatusWindow()
    {
        UpdateItem();

        // Labels show percent while the towers below get fractions. For example, MyStatDmg 10
        // shows "+5%" here, and the tower receives 10 × 0.005 = 0.05.
        _atkDmgLabel.text = "+" + (_playerData.MyStatDmg * 0.5f).ToString() + "%";
        _atkSpdLabel.text = "+" + (_playerData.MyStatSpd * 0.0025).ToString() + "%";
        // MyStatRange 10 shows "+1%"; the tower code uses 10 × 0.001 = 0.01.
        _atkRangeLabel.text = "+" + (_playerData.MyStatRange * 0.1f).ToString() + "%";
        _atkCriPerLabel.text = "+" + (_playerData.MyStatCriPer * 0.1f).ToString() + "%";
        _atkCriDmgLabel.text = "+" + (_playerData.MyStatCriDmg * 0.5f).ToString() + "%";
        _eleFireLabel.text = "+" + (_playerData.MyStatEleFire).ToString() + "%";
        _eleWaterLabel.text = "+" + (_playerData.MyStatEleWater).ToString() + "%";
        _eleLeafLabel.text = "+" + (_playerData.MyStatEleLeaf).ToString() + "%";
        _eleLightLabel.text = "+" + (_playerData.MyStatEleLight).ToString() + "%";
        _eleDarkLabel.text = "+" + (_playerData.MyStatEleDark).ToString() + "%";
        _eleNonLabel.text = "+" + (_playerData.MyStatEleNon).ToString() + "%";

        _plusGoldLabel.text = "+" + (_playerData.MyPlusGold).ToString() + "%";
        // HP, repeat count and inventory count are shown as flat amounts with no percent sign.
        _plusHpLabel.text = "+" + (_playerData.MyPlusHp).ToString();
        _plusRepeatCntLabel.text = "+" + (_playerData.MyPlusRepeatCnt).ToString();
        _plusInventoryCntLabel.text = "+" + (_playerData.MyPlusInventoryCnt).ToString();
        _gemDmgLabel.text = "+" + (_playerData.MyGemDmg).ToString() + "%";
        _gemCriDmgLabel.text = "+" + (_playerData.MyGemCriDmg).ToString() + "%";

        //장착한 타워들의 Stat만큼 설정
        List<GameObject> settingTower = Singleton<TowerManager>.Instance.SettingTower;
        // The gold display is looked up by name through UIManager and refreshed each time the
        // window updates.
        CurrentGoldUI goldUI = Singleton<UIManager>.Instance.ExportUI("MyGold").GetComponent<CurrentGoldUI>();
        goldUI.UpdateGold();
        // Each tower's AbilityStat receives one call per stat. The second argument is a source
        // name passed along with the value.
        for (int i = 0; i < settingTower.Count; i++)
        {
            AbilityStat ability = settingTower[i].GetComponent<BaseTower>().Ability;
            // Attack stats are converted with the same factors as the labels, scaled down by 100
            // where the label shows percent.
            ability.AddMultiStat("BaseDamage", "MyStatDmg", (float)(_playerData.MyStatDmg * 0.005));
            ability.AddPlusStat("AtkSpd", "MyStatSpd", (float)(_playerData.MyStatSpd * 0.0025));
            ability.AddMultiStat("AtkRange", "MyStatRange", _playerData.MyStatRange * 0.001);
            ability.AddPlusStat("CriPer", "MyStatCriPer", (float)(_playerData.MyStatCriPer * 0.1));
            ability.AddPlusStat("CriDmg", "MyStatCriDmg", (float)(_playerData.MyStatCriDmg * 0.005));
            // Gem values are whole percents divided by 100; MyGemDmg 20 shows "+20%" and passes
            // 0.2. Both gem lines use the source name "GemStatus", on two different stats.
            ability.AddMultiStat("GemStatus", "GemStatus", (float)(_playerData.MyGemDmg * 0.01));
            ability.AddMultiStat("CriDmg", "GemStatus", (float)(_playerData.MyGemCriDmg * 0.01));
            // Only the bonus for the tower's own element is added. For example, a "Water" tower
            // with MyStatEleWater 15 gets 0.15 on WaterDamage. An element string not listed gets
            // no element bonus.
            switch (ability.GetElement())
            {
                case "Fire":
                    ability.AddMultiStat("FireDamage", "MyStatEle", _playerData.MyStatEleFire * 0.01);
                    break;
                case "Water":
                    ability.AddMultiStat("WaterDamage", "MyStatEle", _playerData.MyStatEleWater * 0.01);
                    break;
                case "Leaf":
                    ability.AddMultiStat("LeafDamage", "MyStatEle", _playerData.MyStatEleLeaf * 0.01);
                    break;
                case "Light":
                    ability.AddMultiStat("LightDamage", "MyStatEle", _playerData.MyStatEleLight * 0.01);
                    break;
                case "Dark":
                    ability.AddMultiStat("DarkDamage", "MyStatEle", _playerData.MyStatEleDark * 0.01);
                    break;
                case "Non":
                    ability.AddMultiStat("NonDamage", "MyStatEle", _playerData.MyStatEleNon * 0.01);
                    break;
            }
        }
    }



    /// <summary>
    /// Atk = 0 and Etc = 1; these values index _panelList, _btnList, _statList and _itemTableList.
    /// </summary>
    enum useType { Atk, Etc};
}
