/*
 * Checks single combat rules one at a time: damage rolls and their bonuses, damage number text,
 * kill payment with pooled monsters, and the monster state machine. It also covers targeting by
 * range and count, waypoints, and the multi-shot, beam, rapid and slow-motion effects. Facts place
 * towers, spawn monsters at set x positions and call handlers such as OnTriggerEnter and HitEvent
 * directly. They judge the results by HP lost, by the state from GetCurrentState and by active
 * flags.
 */
using UnityEngine;
using Xunit;

public class CombatRuleTests : CombatScene
{
    /// <summary>
    /// A monster counts as hurt once its HP is below its max, which the targeting facts use to see
    /// who was hit.
    /// </summary>
    private static bool Hurt(BaseMonster m) { return m.Ability.CurrentHp < m.Ability.MaxHp; }

    /// <summary>
    /// Each row gives crit chance, crit multiplier, slow, element, fire bonus and flat bonus, plus
    /// the expected HP lost from 1000. A base of 100 rolls 90 to 100, and a sure 3× crit gives 270
    /// to 300. A slowed monster, or a fire bonus on a Fire unit, doubles the damage, while a fire
    /// bonus on a Water unit does nothing. A 50 bonus fits (90 to 100) × 1.5 + 50 = 185 to 200.
    /// </summary>
    [Theory]
    [InlineData(0, 1, false, "Fire", 0, 0, 90, 100)]
    [InlineData(100, 3, false, "Fire", 0, 0, 270, 300)]
    [InlineData(0, 1, true, "Fire", 0, 0, 180, 200)]
    [InlineData(0, 1, false, "Fire", 1, 0, 180, 200)]
    [InlineData(0, 1, false, "Water", 1, 0, 90, 100)]
    [InlineData(0, 1, false, "Fire", 0, 50, 185, 200)]
    public void SetDamageRollsCritsScalesHinderedMonstersCountsOnlyTheUnitsOwnElementAndAddsBonusDamage(double criPer, double criDmg, bool slowed, string element, double fireBonus, double plus, double low, double high)
    {
        var prefab = TowerPrefab("Tower/T", 100, element);
        Set(prefab.GetComponent<AbilityStat>(), "_oriCriPer", criPer);
        Set(prefab.GetComponent<AbilityStat>(), "_oriCriDmg", criDmg);
        var tower = Place(prefab, 0);
        tower.Ability.AddMultiStat("FireDamage", "Test", fireBonus);
        tower.Ability.FixedPlusAtkDmg = plus;
        tower.Ability.FixedMultiAtkDmg = plus / 100;
        var mon = Spawn(5);
        mon.SlowCheck = slowed;

        mon.SetDamage(tower.gameObject, "", 1f, 2f);

        // A 0.01 margin at both ends absorbs floating point error.
        Assert.InRange(1000 - mon.Ability.CurrentHp, low - 0.01, high + 0.01);
    }

    [Fact]
    public void DamageNumbersTakeTheSkillsElementOrElseTheUnitsAndShowTheBonusDamage()
    {
        var tower = Place(TowerPrefab("Tower/T", 100, "Fire"), 0);
        tower.Ability.FixedPlusAtkDmg = 7;
        var mon = Spawn(5);
        // The first hit takes the unit's Fire colour and the second the Water colour passed in.
        // Both show a 90 to 100 roll followed by the grey + 7 bonus.
        mon.SetDamage(tower.gameObject);
        mon.SetDamage(tower.gameObject, "Water");
        var fonts = Get<System.Collections.Generic.List<GameObject>>(mon, "_fontList").ConvertAll(f => f.GetComponent<UILabel>().text);
        Assert.Equal(2, fonts.Count);
        Assert.Matches(@"^\[FF005A\](9\d|100)\[B2B2B2\] \+ 7$", fonts[0]);
        Assert.Matches(@"^\[3FA5FD\](9\d|100)\[B2B2B2\] \+ 7$", fonts[1]);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AKillIsPaidAndCountedOnceAndPaidAgainOnlyWhenThePooledMonsterComesBack()
    {
        // Kill and then StartDead pay 100 gold and one kill quest just once. After 3 seconds the
        // kill is counted and the monster is inactive, and another second adds nothing.
        Monsters.SetStageInfo("Stage1mon", "Stage1boss", 1, 1, 5, 100, false, 0, "Normal Mode");
        var mon = Spawn(43);
        Kill(mon);
        mon.StartDead();
        Assert.Equal(100ul, Data.MyGold);
        Assert.Equal(1, Quests.DayQuestList[1]);
        Seconds(3);
        Assert.Equal(1, Monsters.CurrentKillMon);
        Assert.False(mon.gameObject.activeSelf);
        Seconds(1);
        Assert.Equal(1, Monsters.CurrentKillMon);

        // Spawning again hands back the same pooled monster, and killing it again pays a second
        // 100 and counts a second kill.
        Assert.Same(mon, Spawn(43));
        Kill(mon);
        Seconds(3);
        Assert.Equal(200ul, Data.MyGold);
        Assert.Equal(2, Monsters.CurrentKillMon);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AMonsterRunsAttacksAtTheDeadLineRecoversFromCrowdControlAndDies()
    {
        var mon = Spawn(43);
        Frames(2);
        // Spawned at x 43, the monster runs toward lower x.
        Assert.Equal("RUN", mon.GetCurrentState());
        Assert.True(mon.transform.position.x < 43);

        // The DeadLine trigger starts an attack. EndMotion drops the monster to IDLE, and 1.2
        // seconds later it attacks again.
        Call(mon, "OnTriggerEnter", Trigger("DeadLine"));
        Assert.Equal("ATTACK", mon.GetCurrentState());
        Call(mon, "EndMotion", "");
        Frames(2);
        Assert.Equal("IDLE", mon.GetCurrentState());
        Seconds(1.2f);
        Assert.Equal("ATTACK", mon.GetCurrentState());

        // Stun and knockback together leave it stunned with no knockback, and after 1.2 seconds
        // the 1 second stun is over.
        mon.StunMonster(1f);
        mon.KnockbackMonster(10f);
        Frames(2);
        Assert.Equal("STUN", mon.GetCurrentState());
        Assert.False(mon.KnockbackCheck);
        Seconds(1.2f);
        Assert.False(mon.StunCheck);
        Assert.NotEqual("STUN", mon.GetCurrentState());

        // A knockback on its own pushes the monster toward higher x, and it goes back to running.
        float x = mon.transform.position.x;
        mon.KnockbackMonster(10f);
        Seconds(0.5f);
        Assert.True(mon.transform.position.x > x);
        Assert.Equal("RUN", mon.GetCurrentState());

        // Zero HP is enough to reach DEATH within two frames, without calling StartDead.
        mon.Ability.CurrentHp = 0;
        Frames(2);
        Assert.Equal("DEATH", mon.GetCurrentState());
        Assert.Empty(Errors());
    }

    [Fact]
    public void TowersAndSkillsPickOnlyTheMonstersTheirRangeAndCountAllow()
    {
        var tower = Place(TowerPrefab("Tower/T", 100), 0);
        Monsters.SetStageInfo("Stage1mon", "Stage1boss", 1, 1, 5, 100, false, 0, "Normal Mode");
        // A monster at x 30 is out of the tower's reach, while one at x 8 is in reach and becomes
        // its target.
        var far = Spawn(30);
        Frames(2);
        Assert.Equal("IDLE", tower.GetCurrentState());
        var near = Spawn(8);
        Frames(2);
        Assert.Equal("ATTACK", tower.GetCurrentState());
        Assert.Same(near.gameObject, tower.AttackTarget);

        // The range skill at x 20, with radius 5 and a target count of 2, hurts two of the three
        // monsters at x 20 to 22. It does not hurt the far one, which was moved to z 9.
        var others = new[] { Spawn(20), Spawn(21), Spawn(22) };
        far.transform.position = new Vector3(20, 0, 9);
        var range = Prefab("Skill/Range", typeof(SphereCollider), typeof(RangeSkill));
        range.GetComponent<SphereCollider>().radius = 5;
        var r = range.GetComponent<RangeSkill>();
        Set(r, "_targetCnt", 2); Set(r, "_oriCnt", 1); Set(r, "_oritic", 1f); Set(r, "_type", "Dot"); Set(r, "_lifeTime", 5f); Set(r, "_sfx", "HitSound");
        ((GameObject)Object.Instantiate(range)).GetComponent<RangeSkill>().InitRangeSkill(tower.gameObject, new Vector3(20, 0, 0), Quaternion.identity);
        Assert.Equal(2, System.Array.FindAll(others, Hurt).Length);
        Assert.False(Hurt(far));

        var arrowPrefab = Prefab("Skill/Arrow", typeof(ArrowSkill));
        var a = arrowPrefab.GetComponent<ArrowSkill>();
        Set(a, "_arrowType", "T_TYPE"); Set(a, "_lifeTime", 5f); Set(a, "_sfx", "ArrowSound"); Set(a, "_hiteff", HitEffect);
        var arrow = ((GameObject)Object.Instantiate(arrowPrefab)).GetComponent<ArrowSkill>();
        // An arrow aimed at the far monster passes the near one without harm and stays active,
        // then hits its target and deactivates.
        arrow.InitArrowSkill(tower.gameObject, Vector3.zero, far.gameObject, null);
        Call(arrow, "OnTriggerEnter", near.GetComponent<Collider>());
        Assert.False(Hurt(near));
        Assert.True(arrow.gameObject.activeSelf);
        Call(arrow, "OnTriggerEnter", far.GetComponent<Collider>());
        Assert.True(Hurt(far));
        Assert.False(arrow.gameObject.activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void WaypointsSendAMonsterOnwardNeverBackAndTheLastOneEndsIt()
    {
        // Eleven points run from x 40 down to x 0 in steps of 4, each numbered in order.
        var path = Built("DestPoints", go =>
        {
            for (int i = 0; i <= 10; i++)
            {
                var p = At(go, "Point" + i, typeof(DestPoint));
                p.transform.position = new Vector3(40 - 4 * i, 0, 8);
                Set(p.GetComponent<DestPoint>(), "_myNumber", i);
            }
        });
        var mon = Spawn(43);
        var hit = mon.GetComponent<Collider>();
        // Point 3 sends the monster on to point 4 at x 24, and a lower point afterwards leaves the
        // destination at 4.
        Call(path.transform.Find("Point3").GetComponent<DestPoint>(), "OnTriggerEnter", hit);
        Assert.Equal(4, mon.CurrentDestNumber);
        Assert.Equal(new Vector3(24, 0, 8), mon.NavAgent.destination);
        Call(path.transform.Find("Point1").GetComponent<DestPoint>(), "OnTriggerEnter", hit);
        Assert.Equal(4, mon.CurrentDestNumber);

        // The last point kills the monster, which reaches DEATH within two frames.
        Call(path.transform.Find("Point10").GetComponent<DestPoint>(), "OnTriggerEnter", hit);
        Frames(2);
        Assert.False(mon.Ability.Life);
        Assert.Equal("DEATH", mon.GetCurrentState());
        Assert.Empty(Errors());
    }

    [Fact]
    public void AMultiShotGoesOnToTheLiveTargetsPastADeadOne()
    {
        var multi = Place(TowerPrefab("Tower/Multi", 100, kind: typeof(MultiTower)), 0);
        var mons = new[] { Spawn(5), Spawn(6), Spawn(7) };
        var targets = Get<System.Collections.Generic.List<BaseFsm>>(multi, "_monList");
        // The tower's own target list is filled with the three monsters, and the first is
        // deactivated before the hit, yet two are still hurt.
        Monsters.GetNearMonster(multi.gameObject, 20f, 3, targets);
        targets[0].gameObject.SetActive(false);

        Call(multi, "HitEvent");

        Assert.Equal(2, System.Array.FindAll(mons, Hurt).Length);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ABeamHandsItsEffectsBackWhenItEndsAndOneWithoutATargetEndsQuietly()
    {
        var tower = Place(TowerPrefab("Tower/T", 100), 0);
        var mon = Spawn(5);
        var prefab = Prefab("Skill/Beam", typeof(LineRenderer), typeof(BeamSkill));
        var b = prefab.GetComponent<BeamSkill>();
        Set(b, "_eff", Prefab("Particle/BeamStart", go => Child(go, "Offshoot", typeof(ParticleSystem))));
        Set(b, "_hiteff", Prefab("Particle/BeamHit"));
        Set(b, "_hitCnt", 2); Set(b, "_lifeTime", 1f); Set(b, "_sfx", "HitSound");
        var pool = Singleton<EffectPoolManager>.Instance;
        // The pool holds two beams. One aimed at the monster turns on its start and hit effects,
        // and one with no target runs alongside.
        pool.AddEffectDic("SkillEffect", "Beam", prefab, 2);

        var beam = pool.ExportEffect("SkillEffect", "Beam").GetComponent<BeamSkill>();
        beam.InitBeamSkill(tower.gameObject, mon.gameObject);
        var ends = new[] { Get<GameObject>(beam, "_startBeamEff"), Get<GameObject>(beam, "_hitBeamEff") };
        Assert.All(ends, e => Assert.True(e.activeSelf));
        var untargeted = pool.ExportEffect("SkillEffect", "Beam").GetComponent<BeamSkill>();
        untargeted.InitBeamSkill(tower.gameObject, null);
        // After the one second life both beams and their end effects are inactive, and the two
        // hits left the monster alive.
        Seconds(1.5f);

        Assert.False(beam.gameObject.activeSelf || untargeted.gameObject.activeSelf);
        Assert.True(mon.Ability.Life);
        Assert.All(ends, e => Assert.False(e.activeSelf));
        Assert.Empty(Errors());
    }

    [Fact]
    public void ARapidSkillOfOneTickStrikesOnce()
    {
        var tower = Place(TowerPrefab("Tower/T", 100), 0);
        var strike = Prefab("Skill/Strike", typeof(BaseEffect));
        Set(strike.GetComponent<BaseEffect>(), "_lifeTime", 10f);
        var prefab = Prefab("Skill/Rapid", typeof(RapidSkill));
        var r = prefab.GetComponent<RapidSkill>();
        Set(r, "_eff", strike); Set(r, "_ticCnt", 1); Set(r, "_oneticTime", 0.1f); Set(r, "_lifeTime", 5f);
        var pool = Singleton<EffectPoolManager>.Instance;
        pool.AddEffectDic("SkillEffect", "Rapid", prefab, 1);

        // With one tick, the rapid skill leaves exactly one strike after a second, though a strike
        // lives 10 seconds.
        pool.ExportEffect("SkillEffect", "Rapid").GetComponent<RapidSkill>().InitRapidSkill(tower.gameObject, Vector3.zero, Quaternion.identity, Spawn(5).gameObject);
        Seconds(1);

        Assert.Single(Object.FindObjectsOfType(typeof(BaseEffect)), e => e.name.StartsWith("Strike"));
    }

    [Fact]
    public void TheSlowMotionAfterABossKillEndsAtTheChosenGameSpeed()
    {
        var play = Singleton<PlayManager>.Instance;
        play.GameSpeed = 2f;
        // A boss kill slows time to 0.25, and after 5 seconds it returns to the game speed of 2
        // rather than 1.
        play.KillBoss();
        Assert.Equal(0.25f, Time.timeScale);

        Seconds(5);

        Assert.Equal(2f, Time.timeScale);
    }
}
