/*
 * Monster behaviour built on the state machine: it takes damage from towers, applies crowd
 * control, drives its HP bar and damage fonts, and pays rewards when it dies. ActivateMonster
 * prepares a pooled monster for use and DeActivateMonster resets it. Between them, SetDamage
 * lowers HP, CheckDeath moves a lifeless monster to DEATH, and StartDead grants gold, gems, quest
 * progress and item drops once. Knockback, airborne and stun exclude one another, while slow runs
 * on its own coroutine and changes the NavMeshAgent speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseMonster : BaseFsm
{
    /// <summary>
    /// Guards StartDead so that rewards are granted once per activation; ActivateMonster clears it.
    /// </summary>
    private bool _giveReward;

    /// <summary>
    /// _dropTable, _dropPer and _dropCnt are parallel arrays. Entry i gives item _dropTable[i] in
    /// count _dropCnt[i] with a _dropPer[i] percent chance, so the other two arrays must be at
    /// least as long as _dropPer.
    /// </summary>
    [SerializeField]
    int[] _dropTable;
    
    [SerializeField]
    int[] _dropPer;

    [SerializeField]
    int[] _dropCnt;

    [SerializeField]
    protected bool _boss;

    [SerializeField]
    protected bool _raidboss;

    public bool RaidBoss
    {
        get { return _raidboss; }
    }

    protected bool _downMonster;

    public bool DownMonster
    {
        get { return _downMonster; }
    }

    protected bool _knockbackCheck;

    public bool KnockbackCheck
    {
        get { return _knockbackCheck; }
        set { _knockbackCheck = value; }
    }

    protected float _knockbackValue;
    public float KnockbackValue
    {
        get { return _knockbackValue; }
        set { _knockbackValue = value; }
    }

    protected bool _bleedingCheck;

    public bool BleedingCheck
    {
        get { return _bleedingCheck; }
        set { _bleedingCheck = value; }
    }

    protected bool _poisonCheck;

    public bool PoisonCheck
    {
        get { return _poisonCheck; }
        set { _poisonCheck = value; }
    }

    protected bool _airbornCheck;

    public bool AirbornCheck
    {
        get { return _airbornCheck; }
        set { _airbornCheck = value; }
    }

    protected float _airbornValue;
    public float AirbornValue
    {
        get { return _airbornValue; }
        set { _airbornValue = value; }
    }

    protected bool _slowCheck;

	public bool SlowCheck
	{
		get { return _slowCheck; }
		set { _slowCheck = value; }
	}

    protected float _slowValue;
    public float SlowValue
    {
        get { return _slowValue; }
        set { _slowValue = value; }
    }

    protected float _slowTime;

    public float SlowTime
    {
        get { return _slowTime; }
        set { _slowTime = value; }
    }

    protected bool _stunCheck;

    public bool StunCheck
    {
        get { return _stunCheck; }
        set { _stunCheck = value; }
    }

    protected float _stunTime;
    public float StunTime
    {
        get { return _stunTime; }
        set { _stunTime = value; }
    }

    [SerializeField]
    protected GameObject _myHitObj;

    protected int _currentDestNumber;

    protected bool _att;

    [SerializeField]
    protected float _attTime;

    protected GameObject _hpbar;

    [SerializeField]
    protected float _height;


    /// <summary>
    /// Damage fonts stacked on this monster; InsertFont adds them and Update drops the ones that
    /// have gone inactive.
    /// </summary>
    private List<GameObject> _fontList = new List<GameObject>();

    public void DropItem()
    {
        // Random.Range with int bounds returns 0 to 99. A chance of 30 hits on rolls 0 to 29, 100
        // always hits and 0 never does. Each hit is recorded both in DropItemManager and in the
        // material inventory.
        for (int i = 0; i < _dropPer.Length; i++)
        {
            if(_dropPer[i] > UnityEngine.Random.Range(0,100))
            {
                Singleton<DropItemManager>.Instance.AddItem(_dropTable[i], _dropCnt[i]);
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().AddItem(_dropTable[i], _dropCnt[i],true);
            }
        }
    }    

    public void KnockbackMonster(float value)
    {
        // Knockback, airborne and stun are refused while any of the three is active, so a second
        // hard crowd control never overrides the first. DeActivateMonster clears these flags.
        if (_stunCheck == false && _airbornCheck == false && _knockbackCheck == false)
        {
            _knockbackCheck = true;
            _knockbackValue = value;

            GameObject ccFont = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "CCFont");
            ccFont.GetComponent<CCFont>().SetText(gameObject, "Knockback");

            // Setting _atttarget lets the pooled smoke follow this monster when that effect has
            // _ontarget set.
            GameObject knockbackEffect = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", "KnockbackSmoke");
            knockbackEffect.GetComponent<BaseEffect>()._atttarget = gameObject;

            SetCurrentState("KNOCKBACK", "Knockback");
        }
    }

    public void AirbornMonster(float value)
    {
        if (_stunCheck == false && _airbornCheck == false && _knockbackCheck == false)
        {
            _airbornCheck = true;
            _airbornValue =  value;

            GameObject ccFont = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "CCFont");
            ccFont.GetComponent<CCFont>().SetText(gameObject, "Airborn");

            SetCurrentState("AIRBORN", "Airborn");
        }
    }

    public void StunMonster(float time)
    {
        if (_stunCheck == false && _airbornCheck == false && _knockbackCheck == false)
        {
            _stunCheck = true;
            _stunTime = time;

            GameObject ccFont = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "CCFont");
            ccFont.GetComponent<CCFont>().SetText(gameObject, "Stun");

            SetCurrentState("STUN", "Stun");
        }
    }

    public void MakeSlow(float value, float time)
    {
        // A new slow starts the coroutine. While one is running, a stronger value replaces it and
        // restarts its timer, and a weaker or equal value is ignored. Airborne monsters cannot be
        // slowed. For example, MoveSpeed 4 with slow 0.25 gives speed 3.
        if (_slowCheck == false && _airbornCheck == false)
        {
            _slowCheck = true;
            _slowValue = value;
            _slowTime = time;

            GameObject slowFont = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "CCFont");
            slowFont.GetComponent<CCFont>().SetText(gameObject, "Slow");

            StartCoroutine("SlowMonster");            
        }
        else if (_slowCheck == true && _airbornCheck == false)
        {
            if (_slowValue < value)
            {
                _slowValue = value;
                _slowTime = time;
                // No second coroutine is started here; the running SlowMonster reads the updated
                // _slowTime.
                NavAgent.speed = Ability.MoveSpeed * (1.0f - _slowValue);
            }
        }
    }

    /// <summary>
    /// Counts _slowTime down each frame, then clears the slow and restores the base speed.
    /// </summary>
    IEnumerator SlowMonster()
    {
        NavAgent.speed = Ability.MoveSpeed * (1.0f - _slowValue);

        while (true)
        {
            _slowTime -= Time.deltaTime;

            if (_slowTime <= 0.0f)
            {
                break;
            }

            yield return null;
        }

        _slowCheck = false;
        _slowValue = 0.0f;
        _slowTime = 0.0f;

        NavAgent.speed = Ability.MoveSpeed;
    }

    public float GetHeight()
    {
        return _height;
    }

    public GameObject GetHpBar()
    {
        return _hpbar;
    }

    public void InsertFont(GameObject font)
    {            
        // Every existing font moves up one step before the new one is added, so each font is
        // pushed up once by every later hit.
        for(int i=0; i < _fontList.Count; i++)
        {
            _fontList[i].GetComponent<DamageFont>().UpStackPos();
        }

        _fontList.Add(font);
    }

    /// <summary>
    /// Picks the component that matches the bar ActivateMonster assigned: MonsterHpBar for normal
    /// monsters and RaidHpBar for the raid boss.
    /// </summary>
    private void RenewalHp()
    {
        if (RaidBoss == false)
        {
            GetHpBar().GetComponent<MonsterHpBar>().RenewalHp();
        }
        else
        {
            GetHpBar().GetComponent<RaidHpBar>().RenewalHp();
        }
    }

    /// <summary>
    /// skp scales damage when the monster has no crowd control, and ccper scales it when the
    /// monster has any of stun, slow, knockback or airborne. For example, fixed damage 100 with
    /// SkillPer 1.5 and ccper 2 on a stunned monster gives 300.
    /// </summary>
    public void SetDamage(GameObject hitObj, string ele = "", float skp =1.0f, float ccper = 1.0f)
    {
        bool effOnOff = Singleton<UIManager>.Instance.ExportUI("Option Window").GetComponent<GameOption>().GetEffectOnOff().OnOff;
        DamageFont font = null;

        AbilityStat towerAb = hitObj.GetComponent<BaseFsm>().Ability;        
        
        double dmg = towerAb.GetFixedDamage(1.0f);
        double totalDmg = dmg * hitObj.GetComponent<BaseTower>().SkillPer;

        if (_stunCheck || _slowCheck || _knockbackCheck || _airbornCheck)
        {
            totalDmg *= ccper;
        }
        else
        {
            totalDmg *= skp;
        }

        // Hits on a monster whose Life is false do nothing.
        if (Ability.Life == true)
        {       
            // The reward window is credited with at most the remaining HP, so overkill is not
            // counted: 300 damage on 120 HP records 120. HP itself can still go below zero.
            if (Ability.CurrentHp > totalDmg)
            {
                Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().SetDamage(hitObj.GetComponent<BaseTower>(), totalDmg);
            }
            else
            {
                Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().SetDamage(hitObj.GetComponent<BaseTower>(), Ability.CurrentHp);
            }

            Ability.CurrentHp -= totalDmg;
            RenewalHp();

            // An effOnOff of false means fonts are shown. Otherwise font stays null, which is why
            // SetPlusAtk below sits behind the same check.
            if (effOnOff == false)
            {                
                font = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "DamageFont").GetComponent<DamageFont>();
                
                if (ele == string.Empty)
                {
                    font.SetDamageText(gameObject, totalDmg, towerAb.GetElement());
                }
                else
                {
                    font.SetDamageText(gameObject, totalDmg, ele);
                }
            }

            // The bonus hit is FixedPlusAtkDmg plus FixedMultiAtkDmg times the base damage before
            // SkillPer and crowd-control scaling, so 10 + 0.2 × 100 gives 30. It is credited with
            // the same remaining-HP cap.
            if (towerAb.FixedPlusAtkDmg > 0 || towerAb.FixedMultiAtkDmg > 0)
            {
                if (Ability.CurrentHp > towerAb.FixedPlusAtkDmg + towerAb.FixedMultiAtkDmg * dmg)
                {                   
                    Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().SetDamage(hitObj.GetComponent<BaseTower>(), towerAb.FixedPlusAtkDmg + towerAb.FixedMultiAtkDmg * dmg);
                }
                else
                {                    
                    Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().SetDamage(hitObj.GetComponent<BaseTower>(), Ability.CurrentHp);
                }

                Ability.CurrentHp -= towerAb.FixedPlusAtkDmg + towerAb.FixedMultiAtkDmg * dmg;                
                RenewalHp();


                if (effOnOff == false)
                {
                    font.SetPlusAtk(towerAb.FixedPlusAtkDmg + towerAb.FixedMultiAtkDmg * dmg);
                }
            }                                   
        }
    }
    
    public int CurrentDestNumber
    {
        get { return _currentDestNumber; }
        set {_currentDestNumber = value;}
    }

    public void DeActivateMonster()
    {
        // Resets the monster for return to the pool: navigation is turned off, the HP bar is
        // hidden and released, and each crowd-control flag and value is zeroed so the next
        // activation starts without crowd control.
        NavAgent.enabled = false;

        _fontList.Clear();

        _downMonster =false;

        _hpbar.SetActive(false);
        _hpbar = null;

        _slowCheck = false;
        _slowValue = 0.0f;
        _slowTime = 0.0f;

        _stunCheck = false;
        _stunTime = 0.0f;
        
        _airbornCheck = false;
        _airbornValue = 0.0f;

        _knockbackCheck = false;
        _knockbackValue = 0.0f;
    }

    public void ActivateMonster()
    {        
        // Restores speed, life, full HP and the first waypoint index before the state machine is
        // entered.
        NavAgent.enabled = true;
        NavAgent.speed = Ability.MoveSpeed;

        _giveReward = false;

        _att = false;
        Ability.Life = true;
        Ability.InitCurrentMaxHp();
        _downMonster = false;
        _currentDestNumber = 0;
        
        // When the animator is not already in Idle, IDLE is set together with its animation and
        // the true flag; otherwise only the state changes.
        if(_ani.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false)
        {
            SetCurrentState("IDLE", "Idle", true);
        }
        else
        {
            SetCurrentState("IDLE");
        }

        TransToCurrentState(); 

        // Normal monsters take a pooled HP bar that follows them. The raid boss uses the single
        // RaidHpBar UI at a fixed local position and starts its raid timer.
        if(_raidboss == false)
        {
            _hpbar =Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "MonsterHpBar");                        
            _hpbar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            _hpbar.GetComponent<BaseUI>().SetTarget(gameObject);
            _hpbar.GetComponent<MonsterHpBar>().RenewalHp();
        }
        else
        {
            _hpbar = Singleton<UIManager>.Instance.ExportUI("RaidHpBar");
            _hpbar.SetActive(true);
            _hpbar.GetComponent<RaidHpBar>().StartRaidTime();

            _hpbar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _hpbar.transform.localPosition = new Vector3(0.0f, 190.0f, 0.0f);
            _hpbar.GetComponent<BaseUI>().SetTarget(gameObject);
            _hpbar.GetComponent<RaidHpBar>().RenewalHp();
        }        
    }

    public GameObject MyHitObj
    {
        get { return _myHitObj; }
        set { _myHitObj = value; }
    }    

    protected override void Awake()
    {
        base.Awake();        
        _downMonster = false;
    }

    protected virtual void Update()
    {
        for(int i= _fontList.Count-1; i>=0; i--)
        {
            if(_fontList[i].activeSelf == false)
            {
                _fontList.RemoveAt(i);
            }
        }
    }
    
    public void CheckDeath()
    {
        // The state check keeps DEATH from being entered again on later calls.
        if (_ability.Life == false)
        {
            if (_currentState != ObjectState.DEATH)
            {                                               
                SetCurrentState("DEATH", "Death");
            }
        }
    }
    
    public void StartDead()
    {
        // The object stored in MyHitObj has its AttackTarget cleared so it no longer targets this
        // monster.
        if (_myHitObj != null)
        {
            _myHitObj.GetComponent<BaseFsm>().AttackTarget = null;
        }

        NavAgent.enabled = false;

        if (_giveReward == false && _raidboss == false)
        {
            _giveReward = true;
            Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.MonsterKill]++;
            // Gold is the manager's current reward raised by FixedGoldAmount as a percent bonus: a
            // reward of 50 with FixedGoldAmount 20 gives 60.
            float _goldPer = 1.0f + (Singleton<PlayerData>.Instance.FixedGoldAmount * 0.01f);
            float _gold = Singleton<MonsterManager>.Instance.CurrentRewardGold * _goldPer;

            GameObject goldboom = null;
            GameObject goldFont = null;
            
            
            // Zero gold spawns no effects and leaves goldFont null, which skips the gold payout
            // below.
            if (_gold != 0)
            {
                goldboom = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", "GoldBoom");
                goldboom.transform.position = this.transform.position + Vector3.up * (_height / 2.0f);
                goldFont = Singleton<EffectPoolManager>.Instance.ExportEffect("2DEffect", "GoldFont");
            }

            if (_boss == true)
            {                
                if (goldFont != null)
                {
                    // Bosses pay ten times the gold. The cast truncates before the multiply, so
                    // 60.7 becomes 600. Item drops are rolled only for bosses and raid bosses.
                    goldFont.GetComponent<GoldFont>().SetGoldText(gameObject, (ulong)_gold * 10);
                    Singleton<DropItemManager>.Instance.AddItem(0, (int)_gold * 10);
                }

                DropItem();
                Singleton<SoundManager>.Instance.PlaySound("CoinSound1");
            }
            else
            {
                if (goldFont != null)
                {
                    goldFont.GetComponent<GoldFont>().SetGoldText(gameObject, (ulong)_gold);                    
                    Singleton<DropItemManager>.Instance.AddItem(0, (int)_gold);
                    Singleton<SoundManager>.Instance.PlaySound("CoinSound1");
                }
            }

            // Gems are added to the player directly and are also recorded in DropItemManager.
            if (Singleton<MonsterManager>.Instance.CurrentRewardGem > 0)
            {
                Singleton<PlayerData>.Instance.MyGem += Singleton<MonsterManager>.Instance.CurrentRewardGem;
                Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                Singleton<DropItemManager>.Instance.AddItem(1, Singleton<MonsterManager>.Instance.CurrentRewardGem);
            }
        }
        else if(_giveReward == false && _raidboss == true)
        {
            // Raid bosses count toward the raid quest and give gems and item drops, but no gold.
            _giveReward = true;
            
            Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.RaidBossKill]++;

            if (Singleton<MonsterManager>.Instance.CurrentRewardGem > 0)
            {
                Singleton<PlayerData>.Instance.MyGem += Singleton<MonsterManager>.Instance.CurrentRewardGem;
                Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                Singleton<DropItemManager>.Instance.AddItem(1, Singleton<MonsterManager>.Instance.CurrentRewardGem);
            }

            DropItem();
        }
    }

    public void DeathEvent()
    {
        // Marks the monster as down for DownMonster; ActivateMonster and DeActivateMonster reset
        // this flag.
        _downMonster = true;
    }
}
