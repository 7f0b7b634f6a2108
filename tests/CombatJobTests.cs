/*
 * Plays whole combat jobs through the scene: choosing and paying for a stage, running its waves to
 * a reward or a defeat, raids with their daily limit and timer, team buffs, potentials, awakening
 * effects and the wave board. Facts click buttons through Tap and move time on with Seconds and
 * Frames. They then read labels, Data, Quests and the stage state, which goes from IDLE to WAVE
 * and back. Class helpers build buff, potential and raid setups, and Seed fixes Random so that
 * chance rolls come out on their top value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatJobTests : CombatScene
{
    /// <summary>
    /// Finds the button by its path below the window and clicks it; a wrong path makes Find return
    /// null, and reading gameObject then throws.
    /// </summary>
    private static void Tap(Component window, string button) { Click(window.transform.Find(button).gameObject); }

    [Fact]
    public void ChoosingAStageStepsDifficultyAndRepeatsShowsItsDetailsAndChargesTheSpecialCost()
    {
        const string name = "Side/Left/MonsterMainInfo/Label - Name", hp = "Side/Left/MonsterDetailInfo/Label - Hp", drops = "Side/Left/DropItemList/", level = "Side/Right/Difficulty/RLBtn/Label - Level";
        var w = NormalWindow();
        var go = w.gameObject;
        Click(UI.ExportUI("NormalModeBtn"));
        Assert.True(go.activeSelf);
        Assert.Equal("슬라임", Text(go, name));
        Assert.Equal("체력 : 1000", Text(go, hp));
        // Slot 1's tooltip gives the gold per kill, 100 for a normal monster and 1000 for a boss,
        // which the next fact's gold totals follow.
        Assert.Equal("일반 몬스터 : 100 골드\n보스 몬스터 : 1000 골드", go.transform.Find(drops + "Slot1").GetComponent<ToolTipObject>().Text);
        Assert.Equal("3", Text(go, drops + "Slot2/Label - Cnt"));
        Assert.False(go.transform.Find(drops + "Slot3").gameObject.activeSelf);
        Assert.Equal("없 음", Text(go, "Side/Right/Cost/Label - Cost"));

        Click(w.FindItem("Normal", 1).gameObject);
        Assert.Equal("슬라임 병사", Text(go, name));
        Assert.Equal("체력 : 2500", Text(go, hp));

        // The repeat count wraps around. Left from the starting count gives 5, and two steps right
        // from 5 give 1 and then 2, so the range is 1 to 5.
        Tap(w, "Btn - RepeatLeft");
        Assert.Equal("5", Text(go, "Side/Right/RepeatCnt/RLBtn/Label - Cnt"));
        Tap(w, "Btn - RepeatRight");
        Tap(w, "Btn - RepeatRight");
        Assert.Equal(2, w.RepeatCnt);

        // Right from Normal gives Hard, and two steps left from Hard reach Special, which swaps
        // the Normal panel for the Special one.
        Tap(w, "Btn - Right");
        Assert.Equal("[FF0000]Hard", Text(go, level));
        Tap(w, "Btn - Left");
        Tap(w, "Btn - Left");
        Assert.Equal("[FFB900]Special", Text(go, level));
        Assert.True(go.transform.Find("Panel - Special").gameObject.activeSelf);
        Assert.False(go.transform.Find("Panel - Normal").gameObject.activeSelf);
        Assert.Equal("Special", w.SelectItem.Type());
        Assert.Equal("체력 : 2억", Text(go, hp));
        Assert.Equal("30억", Text(go, "Side/Right/Cost/Label - Cost"));
        Assert.Equal("status_icon_coin", go.transform.Find("Side/Right/Cost/Sprite - Cost").GetComponent<UISprite>().spriteName);

        // Gold is a ulong because these sums pass the int range. The 3 billion fee is multiplied
        // by the repeat count of 2. So 5 billion is refused with a notice and nothing changes,
        // while 7 billion pays 6 billion and leaves 1 billion.
        Data.MyGold = 5000000000ul;
        Tap(w, "Btn - Spawn");
        Assert.Contains("입장비가 부족합니다.", Notices());
        Assert.Equal(5000000000ul, Data.MyGold);
        Assert.True(go.activeSelf);
        Assert.Equal("IDLE", Monsters.GetStageState());

        Data.MyGold = 7000000000ul;
        Tap(w, "Btn - Spawn");
        Assert.Equal(1000000000ul, Data.MyGold);
        Assert.False(go.activeSelf);
        // A paid entry closes the window, starts the ready animation and sets the state to WAVE.
        // This special stage's reward is one gem and no gold.
        Assert.True(UI.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim);
        Assert.Equal("WAVE", Monsters.GetStageState());
        Assert.Equal(1, Monsters.CurrentRewardGem);
        Assert.Equal(0, Monsters.CurrentRewardGold);
        Assert.Empty(Errors());
    }

    [Fact]
    public void PlayingAStageSpawnsWavesPaysKillsWithTheGoldBonusAndClearsWithRewards()
    {
        var w = NormalWindow();
        var tower = Place(TowerPrefab("Tower/Fire", 2000), 2);
        // A 20 bonus turns each 100-gold kill into 120, fitting a 20% gold bonus. Life is lowered
        // to 10 so that the refill to 25 on clearing shows.
        Data.MyPlusGold = 20;
        Hp.CurrentLife = 10;
        Click(UI.ExportUI("NormalModeBtn"));
        Tap(w, "Btn - Spawn");
        Assert.True(UI.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim);
        // Nothing spawns while the ready animation runs; 2.5 seconds later the animation has ended
        // and the first monster is on the field.
        Assert.Empty(Field());

        Seconds(2.5f);
        var board = UI.ExportUI("WaveBoard");
        Assert.False(UI.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim);
        var first = Assert.Single(Field());
        Assert.True(board.activeSelf);
        Assert.Equal(new[] { "STAGE 1", " Wave < 1 / 1 >", "Normal Mode" }, new[] { "Stage/Label - StageCnt", "Label - RepeatCnt", "Difficult/Label - Mode" }.Select(p => Text(board, p)));

        // Moving the monster next to the tower puts it in range, so within two frames the tower
        // attacks with it as target. HitEvent then kills it, paying 120.
        first.transform.position = new Vector3(6, 0, 8);
        Frames(2);
        Assert.Equal("ATTACK", tower.GetCurrentState());
        Assert.Same(first.gameObject, tower.AttackTarget);
        Call(tower, "HitEvent");
        Assert.False(first.Ability.Life);
        first.StartDead();
        Assert.Equal(120ul, Data.MyGold);

        // Thirty seconds spawn the rest of the wave: twenty monsters, exactly one of them the
        // boss. They are set to 0 HP, a frame passes, and each goes through StartDead; 3 seconds
        // then let the clear show.
        Seconds(30);
        var field = Field();
        Assert.Equal(20, field.Count);
        Assert.Single(field, m => m.name.StartsWith("Stage1boss"));
        foreach (var m in field) m.Ability.CurrentHp = 0;
        Frames(1);
        foreach (var m in field) m.StartDead();
        Seconds(3);

        var reward = UI.ExportUI("RewardWindow");
        Assert.True(reward.activeSelf);
        Assert.Equal("클리어한 던전 : Normal 1", Text(reward, "Stage/Label - ClearDungeon"));
        // The 21 kills are the first monster plus the 20 just cleared.
        Assert.Equal("잡은 몬스터 수 : 21", Text(reward, "Stage/Label - ClearMon"));
        Assert.Equal("1000", Text(reward, "Dps/Panel/ItemTable/Item4/Label - Dmg"));
        // Twenty normal kills at 120 plus the boss at 1000 × 1.2 = 1200 make 3600, which the drop
        // record also holds under key 0. Key 2 holds the count of 3 listed in the stage's second
        // drop slot.
        Assert.Equal(20 * 120ul + 1200ul, Data.MyGold);
        Assert.Equal(3600, Singleton<DropItemManager>.Instance.CurrentGetItemDic[0]);
        Assert.Equal(3, Singleton<DropItemManager>.Instance.CurrentGetItemDic[2]);
        Assert.Equal(2, reward.transform.Find("Reward/Panel/ItemTable").childCount);
        // Daily quest slot 0 counts the clear and slot 1 the kills. The clear also sets the
        // current stage number to 2 and refills life to 25.
        Assert.Equal(new[] { 1, 21, 0, 0 }, Quests.DayQuestList);
        Assert.Equal(1, Quests.StageClearList[0]);
        Assert.Equal(2, Data.MyCurrentStageNumber);
        Assert.Equal(25, Hp.CurrentLife);
        Assert.Equal("IDLE", Monsters.GetStageState());
        Assert.False(board.activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ASpecialStageClearIsNamedInTheRewardWindow()
    {
        // The stage is set up directly with the Special Mode string, and the reward window's
        // dungeon name follows it.
        Monsters.SetStageInfo("Stage1mon", "Stage1boss", 1, 1, 30, 0, false, 1, "Special Mode");
        Monsters.StartWave("Speed");
        Seconds(20);
        foreach (var m in Field()) Kill(m);
        Seconds(3);

        Assert.Equal("클리어한 던전 : Special 1", Text(UI.ExportUI("RewardWindow"), "Stage/Label - ClearDungeon"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void HpAtZeroOpensTheDefeatWindowWhoseButtonStopsTheWave()
    {
        var tower = Place(TowerPrefab("Tower/Fire", 100), 2);
        Monsters.SetStageInfo("Stage1mon", "Stage1boss", 1, 1, 20, 100, false, 0, "Normal Mode");
        Monsters.StartWave("Basic");
        Frames(2);
        var mon = Assert.Single(Field());
        // Entering the DeadLine trigger turns the monster to attacking. Twelve hits leave 1 life,
        // and the thirteenth takes it to zero, which opens the defeat window, sets Defeating and
        // stops towers from attacking.
        Call(mon, "OnTriggerEnter", Trigger("DeadLine"));
        Assert.Equal("ATTACK", mon.GetCurrentState());
        for (int i = 0; i < 12; i++) Call(mon, "HitEvent", "");
        Assert.Equal(1, Hp.CurrentLife);
        Assert.False(UI.ExportUI("DefeatUI").activeSelf);

        Call(mon, "HitEvent", "");
        var defeat = UI.ExportUI("DefeatUI");
        Assert.True(defeat.activeSelf);
        Assert.True(Hp.Defeating);
        Assert.True(tower.NotAtk);
        Frames(2);
        Assert.Equal("DEFEAT", tower.GetCurrentState());

        // The defeat button hides and clears the field's monsters and stops the wave with a
        // notice. It also refills life to 25, resets the mode button, closes the wave board and
        // lets towers attack again. Six more seconds bring no new spawns.
        Click(defeat.transform.Find("Btn").gameObject);
        Assert.False(defeat.activeSelf);
        Assert.False(Hp.Defeating);
        Assert.Empty(Field());
        Assert.False(mon.gameObject.activeSelf);
        Assert.Equal("IDLE", Monsters.GetStageState());
        Assert.Contains("웨이브가 중지되었습니다.", Notices());
        Assert.Equal("25 / 25", Text(Hp.gameObject, "Label - Value"));
        Assert.Equal("노말 던전", Text(UI.ExportUI("NormalModeBtn"), "Label"));
        Assert.False(UI.ExportUI("WaveBoard").activeSelf);
        Assert.True(Monsters.RightUI.activeSelf);
        Assert.False(tower.NotAtk);
        Seconds(6);
        Assert.Empty(Field());
        Assert.Empty(Errors());
    }

    /// <summary>
    /// Opens the raid window, enters with its spawn button and waits out the 2.5 second ready
    /// animation. A raid puts exactly one monster, its boss, on the field.
    /// </summary>
    private BaseMonster StartRaid(RaidModeWindow raid)
    {
        UI.ActivePopUp("RaidModeWindow");
        Tap(raid, "Btn - Spawn");
        Seconds(2.5f);
        return Assert.Single(Field());
    }

    [Fact]
    public void ARaidIsCountedAgainstTheDailyLimitAndItsBossPaysGemsAndTheRaidQuest()
    {
        var raid = RaidWindow();
        // The daily count starts at 19, so this entry is allowed and raises it to 20, and the
        // entry at 20 is refused.
        Data.MyDayRaidCnt = 19;
        var boss = StartRaid(raid);
        Assert.Equal(20, Data.MyDayRaidCnt);
        Assert.Equal("Raid1", boss.name.Substring(0, 5));
        var bar = UI.ExportUI("RaidHpBar");
        Assert.True(bar.activeSelf);
        Assert.Equal("HP 500만 / 500만", Text(bar, "Label - Hp"));
        Assert.StartsWith("0 : 5", Text(bar, "Time/Label - Time"));
        Assert.Equal("Raid Mode", Text(UI.ExportUI("WaveBoard"), "Difficult/Label - Mode"));

        // The raid boss pays 30 gems and no gold and counts in daily quest slot 3. A raid clear
        // leaves the stage clear count and the current stage number at 0.
        Kill(boss);
        Assert.Equal(30, Data.MyGem);
        Assert.Equal(0ul, Data.MyGold);
        Assert.Equal(new[] { 0, 0, 0, 1 }, Quests.DayQuestList);
        Seconds(3);
        var reward = UI.ExportUI("RewardWindow");
        Assert.Equal("클리어한 던전 : Raid 1", Text(reward, "Stage/Label - ClearDungeon"));
        Assert.Equal(0, Quests.StageClearList[0]);
        Assert.Equal(0, Data.MyCurrentStageNumber);

        // A second entry with the count at 20 is refused: a notice appears, the count is
        // unchanged, no ready animation starts and the state stays IDLE.
        UI.DeActivePopUp("RewardWindow");
        UI.ActivePopUp("RaidModeWindow");
        Tap(raid, "Btn - Spawn");
        Assert.Contains("던전 입장 한도 초과", Notices());
        Assert.Equal(20, Data.MyDayRaidCnt);
        Assert.False(UI.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim);
        Assert.Equal("IDLE", Monsters.GetStageState());
        Assert.Empty(Errors());
    }

    [Fact]
    public void ARaidBossLeftAliveForSixtySecondsIsADefeat()
    {
        var boss = StartRaid(RaidWindow());
        // Fifty-five seconds after the spawn the boss is still alive and no defeat has come. Five
        // more seconds pass the 60 second limit, which opens the defeat window with life at 0
        // while the boss still lives.
        Seconds(55, 0.5f);
        Assert.False(UI.ExportUI("DefeatUI").activeSelf);
        Seconds(5, 0.5f);
        Assert.True(UI.ExportUI("DefeatUI").activeSelf);
        Assert.Equal(0, Hp.CurrentLife);
        Assert.True(boss.Ability.Life);
        Assert.Empty(Errors());
    }

    /// <summary>
    /// Builds a buff prefab with its type, name and percent set. The percent is a fraction, so 0.5
    /// shows as +50% in the damage figures below.
    /// </summary>
    private static GameObject Buff(string type, float per)
    {
        var go = Prefab("Buff/" + type, typeof(BuffSkill));
        var b = go.GetComponent<BuffSkill>();
        Set(b, "_type", type);
        b.BuffName = type;
        b.SkillPer = per;
        return go;
    }

    /// <summary>
    /// Builds a potential prefab named by its number, which the CreatePoten calls below use. A stat
    /// potential takes a stat name and a value. Any other kind becomes an ATTACK potential with the
    /// kind as attack type, the value as skill percent, a max attack count of 2 and a 5 second
    /// delay.
    /// </summary>
    private static GameObject Poten<T>(int number, string kind, float value) where T : BasePoten
    {
        var go = Prefab("Poten/Poten_" + number, typeof(T));
        var p = go.GetComponent<T>();
        Set(p, "_serialNumber", number); Set(p, "_titleStr", kind);
        if (p is StatPoten) { Set(p, "_statType", kind); Set(p, "_statValue", value); }
        else { Set(p, "_potenType", "ATTACK"); Set(p, "_atkType", kind); Set(p, "_skillPer", value); Set(p, "_maxAttackCnt", 2); Set(p, "_delayTime", 5f); }
        return go;
    }

    /// <summary>
    /// Recomputes the fixed stats first, so buff and potential changes made since the last update
    /// are counted.
    /// </summary>
    private static double Damage(BaseTower t)
    {
        t.Ability.UpdateFixedStat();
        return t.Ability.FixedAtkDmg;
    }

    [Fact]
    public void TeamBuffsGoToPlacedUnitsByElementAndRaceAndPotentialsRaiseAUnitsStats()
    {
        var fireLeader = Place(TowerPrefab("Tower/FireLeader", 100, buff: Buff("FireUp", 0.5f)), 0);
        var snakeLeader = Place(TowerPrefab("Tower/SnakeLeader", 100, "Water", "Snake", buff: Buff("Auriarre", 0.3f)), 1);
        var fireSnake = Place(TowerPrefab("Tower/FireSnake", 100, "Fire", "Snake"), 2);
        var waterDragon = Place(TowerPrefab("Tower/WaterDragon", 100, "Water", "Dragon"), 3);
        Seconds(0.5f);
        // After half a second for buffs to spread, the figures fit additive team buffs on a base
        // of 100. The fire leader gets its own FireUp 50% and the water snake leader its 30%. The
        // fire snake gets both, 100 × (1 + 0.5 + 0.3) = 180, and the water dragon gets neither.
        Assert.Equal(new[] { 150.0, 130.0, 180.0, 100.0 }, new[] { fireLeader, snakeLeader, fireSnake, waterDragon }.Select(t => System.Math.Round(Damage(t), 3)));

        // Potentials 0 and 1 add 50% attack and 100% fire damage. Fire damage does nothing for the
        // water dragon, which reaches 150, while the fire leader goes from 150 to 300.
        Poten<StatPoten>(0, "AtkDmg", 0.5f);
        Poten<StatPoten>(1, "FireDmg", 1f);
        Poten<AttackPoten>(500, "AttackStackStat", 10f);
        waterDragon.Ability.CreatePoten(0);
        waterDragon.Ability.CreatePoten(1);
        fireLeader.Ability.CreatePoten(1);
        Assert.Equal(150.0, Damage(waterDragon), 3);
        Assert.Equal(300.0, Damage(fireLeader), 3);

        // Three attacks with the stacking potential raise the water dragon from 150 to 180.
        waterDragon.Ability.CreatePoten(500);
        for (int i = 0; i < 3; i++) waterDragon.Ability.CheckAttack();
        Assert.Equal(180.0, Damage(waterDragon), 3);
        Assert.Empty(Errors());
    }

    /// <summary>
    /// Counts live BuffEffect objects with the given buff name, which shows how many units carry
    /// that effect.
    /// </summary>
    private static int Shown(string buff) { return Object.FindObjectsOfType(typeof(BuffEffect)).Count(e => ((BuffEffect)e).BuffName == buff); }

    [Fact]
    public void AFullAwakeningDropsOnlyThePartialEffectAndAClearedUnitLetsGoOfItsEffects()
    {
        // At awakening level 3 the fire unit shows the partial awakening effect, and both fire
        // units show the FireUp one.
        foreach (var p in new[] { "AwakenEff", "AwakenEffectFull" }) Prefab("Particle/Prefabs/" + p, typeof(BuffEffect));
        Singleton<BuffManager>.Instance.InitBuffManager();
        var fireUp = Buff("FireUp", 0.5f);
        Set(fireUp.GetComponent<BuffSkill>(), "_eff", Prefab("Particle/FireUp", typeof(BuffEffect)));
        Place(TowerPrefab("Tower/FireLeader", 100, buff: fireUp), 0);
        var unit = Place(TowerPrefab("Tower/Fire", 100), 1);
        unit.Ability.AwakenCnt = 3;
        Seconds(0.5f);
        Assert.Equal((2, 1), (Shown("FireUp"), Shown("Awaken")));

        // Level 5 swaps the partial effect for the full one and leaves FireUp alone.
        unit.Ability.AwakenCnt = 5;
        unit.Ability.CheckAwakenBuff();
        Assert.Equal((2, 0, 1), (Shown("FireUp"), Shown("Awaken"), Shown("AwakenFull")));

        // A second unit at level 5 would make two full effects. Clearing the removed unit's buffs
        // leaves one, so the clear releases only that unit's own effect.
        unit.DeActiveTower();
        var other = Place(TowerPrefab("Tower/Fire2", 100), 2);
        other.Ability.AwakenCnt = 5;
        other.Ability.CheckAwakenBuff();
        unit.Ability.ClearBuff();
        Assert.Equal(1, Shown("AwakenFull"));
        Assert.Empty(Errors());
    }

    /// <summary>Seeds Random so that the draws in topRoll, made again by the game's code, end on the top roll.</summary>
    private static void Seed(System.Func<bool> topRoll)
    {
        // Tries seeds from 0 upward, replaying topRoll under each, and reseeds with the first that
        // passes. The game's next Random calls then give the same top result, provided they match
        // topRoll's draws in number and order. First throws if none of the 100000 seeds passes.
        Random.InitState(Enumerable.Range(0, 100000).First(s => { Random.InitState(s); return topRoll(); }));
    }

    [Fact]
    public void AHundredPercentCrowdControlCritAndAttackPotentialLandEvenOnTheTopRoll()
    {
        var prefab = TowerPrefab("Tower/Sure", 100);
        Set(prefab.GetComponent<AbilityStat>(), "_oriCriPer", 100.0);
        Set(prefab.GetComponent<AbilityStat>(), "_oriCriDmg", 3.0);
        var tower = Place(prefab, 0);
        var mon = Spawn(8);

        var skill = ((GameObject)Object.Instantiate(MeleeEffect)).GetComponent<MeleeSkill>();
        Set(skill, "_ccType", "STUN");
        Set(skill, "_ccTime", 1f);
        // The stun check gets a roll of 100 out of 1 to 100, the least favourable value, and still
        // stuns.
        Seed(() => Random.Range(1, 101) == 100);
        Call(skill, "CheckCC", mon.gameObject);
        Assert.True(mon.StunCheck);

        // The draws are a 90 to 100 roll and then a 1 to 100 roll at its top. With 100% crit at
        // 3×, the damage is at least 90% of 100 times 3 = 270.
        Seed(() => { Random.Range(90, 101); return Random.Range(1, 101) == 100; });
        Assert.True(tower.Ability.GetFixedDamage() >= 270);

        var spark = Prefab("Skill/Spark", typeof(BaseEffect));
        Set(spark.GetComponent<BaseEffect>(), "_lifeTime", 5f);
        // An attack potential with a 100% chance fires its spark even on the top roll of 0 to 100.
        var poten = Poten<AttackPoten>(501, "AttackPer", 1f).GetComponent<AttackPoten>();
        Set(poten, "_attackPer", 100f);
        Set(poten, "_eff", spark);
        tower.Ability.CreatePoten(501);
        tower.AttackTarget = mon.gameObject;
        Seed(() => Random.Range(0, 101) == 100);
        tower.Ability.CheckAttack();
        Assert.Single(Object.FindObjectsOfType(typeof(BaseEffect)), e => e.name.StartsWith("Spark"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void AnAttackPotentialFiresItsPooledMultiShotWithItsOwnSkillPercent()
    {
        var arrow = Prefab("Skill/Arrow", typeof(ArrowSkill));
        var a = arrow.GetComponent<ArrowSkill>();
        Set(a, "_arrowType", "T_TYPE"); Set(a, "_lifeTime", 5f); Set(a, "_sfx", "ArrowSound");
        // The multi-shot prefab carries the arrow and a count of 3, and potential 500 points at it
        // with a skill percent of 3.
        var shot = Prefab("Skill/MultiShot", typeof(MultiShotSkill)).GetComponent<MultiShotSkill>();
        Set(shot, "_eff", arrow); Set(shot, "_multiCnt", 3); Set(shot, "_lifeTime", 5f);
        Set(Poten<AttackPoten>(500, "AttackCnt", 3f).GetComponent<AttackPoten>(), "_eff", shot.gameObject);
        var tower = Place(TowerPrefab("Tower/Archer", 100), 0);
        tower.AttackTarget = Spawn(8).gameObject;
        tower.Ability.CreatePoten(500);

        // Two attacks are made, matching the helper's max attack count of 2, before the multi-shot
        // is looked for.
        tower.Ability.CheckAttack();
        tower.Ability.CheckAttack();

        var fired = (MultiShotSkill)Object.FindObjectOfType(typeof(MultiShotSkill));
        // The fired copy carries the potential's 3 while the prefab stays at 0, and it spawns its
        // three arrows.
        Assert.Equal(3f, fired.SkillPer);
        Assert.Equal(0f, shot.SkillPer);
        Assert.Equal(3, Object.FindObjectsOfType(typeof(ArrowSkill)).Length);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AUnitThatTurnsToAnotherElementLeavesTheTeamBuff()
    {
        Place(TowerPrefab("Tower/Yggdrasill", 100, "Leaf", "Plant", buff: Buff("Yggdrasill", 0.1f)), 0);
        var leaf = Place(TowerPrefab("Tower/LeafPlant", 100, "Leaf", "Plant"), 1);
        Seconds(0.5f);
        // The Yggdrasill buff lifts a Leaf Plant unit from 100 to 120. Half a second after
        // SetElement makes it Fire, it is back at 100.
        Assert.Equal(120.0, Damage(leaf), 3);

        leaf.Ability.SetElement("Fire");
        Seconds(0.5f);
        Assert.Equal(100.0, Damage(leaf), 3);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheWaveBoardCountsWavesAndTheSkipButtonOpensTheStopWindowOutsideTheTutorial()
    {
        var w = NormalWindow();
        // Raising the repeat count gives two waves, and the stage is started straight from the
        // window's selected item.
        w.UpdateRepeatCnt(true);
        w.SelectItem.SetStageInfo();
        w.SelectItem.SpawnMonster();
        var board = UI.ExportUI("WaveBoard");
        Assert.Equal(" Wave < 1 / 2 >", Text(board, "Label - RepeatCnt"));

        // After 27 seconds the second wave's monsters are already out, 21 on the field, and
        // CurrentWave is 2. The board still reads 1 / 2, with its tick between 0 and 5, and 5 more
        // seconds move it to 2 / 2.
        Seconds(27);
        Assert.Equal(21, Field().Count);
        Assert.Equal(2, Monsters.CurrentWave);
        Assert.Equal(" Wave < 1 / 2 >", Text(board, "Label - RepeatCnt"));
        Assert.InRange(board.GetComponent<WaveBoard>().WaveTick, 0f, 5f);
        Seconds(5);
        Assert.Equal(" Wave < 2 / 2 >", Text(board, "Label - RepeatCnt"));
        Assert.True(Field().Count > 21);

        // The skip button opens the stop window, but with Tutorial set it posts a notice and
        // leaves the window shut.
        var skip = At(board, "Btn - Skip", typeof(WaveSkipBtn));
        Click(skip);
        Assert.True(UI.ExportUI("WaveStopWindow").activeSelf);
        UI.DeActivePopUp("WaveStopWindow");
        board.GetComponent<WaveBoard>().Tutorial = true;
        Click(skip);
        Assert.Contains("튜토리얼중엔 할 수 없습니다.", Notices());
        Assert.False(UI.ExportUI("WaveStopWindow").activeSelf);
        Assert.Empty(Errors());
    }
}
