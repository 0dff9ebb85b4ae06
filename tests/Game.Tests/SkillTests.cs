/*
 * Tests how damage, buffs and team skills act on creatures in a level, with no physics or input
 * involved. Team builds a level and fixes the team skill rates before recruiting. Hit fills the
 * shared damage instance. RunSeconds steps the engine through game time. Each test sets up a unit,
 * applies hits through CalculateDecreaseHP or OnHit, and checks HP, buffs or invincibility,
 * sometimes after letting time run so timed effects end.
 */
using System;
using UnityEngine;
using Xunit;

public class SkillTests
{
    // A level whose local player leads a soldier zombie carrying the given class and colour team
    // skills, set up as a battle sets up the team (GameWorld.SetupAllCharacters).
    static Assistant Team(ESkillType teamSkill, ESkillType colorSkill = ESkillType.TeamSkillNone)
    {
        BattleJobsTests.Level();
        GameWorld world = GameWorld.GetInstance();
        TeamSkillConfig config = world.CreatureParam.TeamSkillConfig;
        // These rates are set before the recruit, and each test's expected numbers are computed
        // from them; for example, HardSkin 0.4 turns a 100 skill hit into 60.
        config.ResistenceTimeRate = 0.5f;
        config.HardSkinDefenceRate = 0.4f;
        config.IronBonesDefenceRate = 0.2f;
        config.RageCriticalPowerUp = 0.5f;
        config.VampirismHealRate = 0.5f;
        config.StruggleCd = 10f;
        config.StruggleTime = 2f;
        return BattleJobsTests.Recruit(teamSkill, colorSkill);
    }

    static DamageProperty Hit(float damage, ESkillType type = ESkillType.PlayerNormalAttack)
    {
        // Only damage and skill type are set here, so a test sets any other field on the returned
        // instance itself.
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.damage = damage;
        dp.skillType = type;
        return dp;
    }

    static void RunSeconds(float seconds)
    {
        // Steps are whole frames, so the loop can run past the end by part of a frame; this is why
        // tests wait 2.1 s for a 2 s effect.
        for (float end = Time.time + seconds; Time.time < end; )
        {
            Engine.Step();
        }
    }

    [Fact]
    public void DamageTakesDefenceCriticalAndAHealersShieldForItsTimeAndIsAtLeastOne()
    {
        LocalPlayer unit = BattleJobsTests.Level();
        unit.BaseDefensePower = 20f;
        // This is the amount CalculateDecreaseHP takes off the raw damage before the critical and
        // shield factors.
        float defense = 20f * GameWorld.GetInstance().GetDefenseCoefficient();
        // The shield lasts Parameter1 = 2 s and cuts Parameter2 = 0.3 of the damage, so a hit
        // keeps 0.7 of its size: (100 - defense) * 1.5 * 0.7.
        unit.OnHeal(null, 0f, new BuffInfo[] { new BuffInfo { BuffType = EBuffType.Shield, Parameter1 = 2f, Parameter2 = 0.3f } });
        DamageProperty dp = Hit(100f);
        dp.IsCritical = true;
        dp.CriticalDamage = 1.5f;

        Assert.Equal((int)((100f - defense) * 1.5f * 0.7f), unit.CalculateDecreaseHP(null, dp));
        RunSeconds(2.1f);
        Assert.Equal((int)((100f - defense) * 1.5f), unit.CalculateDecreaseHP(null, dp));
        // A defense above the damage still leaves a floor of 1 HP lost, not zero or negative.
        unit.BaseDefensePower = 1000f;
        Assert.Equal(1, unit.CalculateDecreaseHP(null, dp));

        unit.BaseDefensePower = 20f;
        // A shared instance comes back clean three calls later: a mine cart's static damage and a
        // critical multiplier do not carry into a critical hit that names none.
        DamageProperty cart = Hit(100f);
        cart.IsStaticDamage = true;
        cart.CriticalDamage = 1.5f;
        Hit(0f);
        Hit(0f);
        DamageProperty later = Hit(100f);
        later.IsCritical = true;
        Assert.Equal((int)(100f - defense), unit.CalculateDecreaseHP(null, later));
    }

    [Fact]
    public void AHitsSlowAndPoisonLastTheirTimeScaledByTheTeamsResistenceAndThePoisonTicks()
    {
        Team(ESkillType.TeamResistenceSkill);
        LocalPlayer player = GameWorld.GetInstance().GetLocalPlayer();
        // The chained assignment sets both values to 1000, so the checks below start from a known
        // HP.
        player.MaxHp = player.Hp = 1000;
        Enemy soldier = BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0));
        DamageProperty dp = Hit(10f);
        dp.debuffs = new BuffInfo[]
        {
            new BuffInfo { BuffType = EBuffType.SlowMove, Parameter1 = 4f, Parameter2 = 0.8f },
            new BuffInfo { BuffType = EBuffType.Poision, Parameter1 = 4f, Parameter2 = 0.5f, Parameter3 = 1f },
        };

        player.OnHit(soldier, dp);
        // The 10 point hit lands whole before any debuff ticks.
        Assert.Equal(990, player.Hp);
        Assert.Equal(0.8f, ((SlowMoveDebuff)player.mBuffController.GetBuff(EBuffType.SlowMove)).SlowRatio);
        // Both 4 s debuffs are halved by ResistenceTimeRate 0.5 to 2 s, so they are still there at
        // 1.9 s and gone after 0.2 s more.
        RunSeconds(1.9f);
        Assert.NotNull(player.mBuffController.GetBuff(EBuffType.SlowMove));
        // By 1.9 s the poison must have taken at least 30 more HP.
        Assert.True(player.Hp <= 990 - 3 * 10);
        RunSeconds(0.2f);
        Assert.Null(player.mBuffController.GetBuff(EBuffType.SlowMove));
        Assert.Null(player.mBuffController.GetBuff(EBuffType.Poision));
    }

    [Fact]
    public void ImmuneDebuffEquipmentKeepsAHitsDebuffsOff()
    {
        LocalPlayer player = BattleJobsTests.Level();
        EqProperty ring = new EqProperty(EqType.NONE) { eqStructList = new EqClass[] { new EqClass { type = Property.ImmuneDebuff } } };
        // The equipment set is replaced by this single ring, which carries ImmuneDebuff.
        CreatureParameter.GetInstance().EquipmentSet = new EqProperty[] { ring };
        DamageProperty dp = Hit(10f);
        dp.debuffs = new BuffInfo[] { new BuffInfo { BuffType = EBuffType.Halt, Parameter1 = 4f } };

        player.OnHit(BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0)), dp);
        Assert.Null(player.mBuffController.GetBuff(EBuffType.Halt));
    }

    [Fact]
    public void HardSkinLowersTheTeamsSkillDamageTakenAndIronBonesItsNormalDamage()
    {
        Team(ESkillType.TeamHardSkinSkill, ESkillType.TeamIronBonesSkill);
        LocalPlayer leader = GameWorld.GetInstance().GetLocalPlayer();

        // ShieldBash counts as skill damage: 100 * (1 - 0.4) = 60. A normal attack takes
        // IronBones: 100 * (1 - 0.2) = 80.
        Assert.Equal(60, leader.CalculateDecreaseHP(null, Hit(100f, ESkillType.ShieldBash)));
        Assert.Equal(80, leader.CalculateDecreaseHP(null, Hit(100f)));
    }

    [Fact]
    public void RageRaisesTheCriticalHitOfTheTeamsCreatures()
    {
        Assistant zombie = Team(ESkillType.TeamRageSkill);
        zombie.AttackPower = 100f;
        // A crit probability of 1 makes the hit critical every time, so the 200 expected includes
        // the critical raised by RageCriticalPowerUp.
        zombie.BaseCritProbability = 1f;
        Enemy soldier = BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0));
        NormalAttackSkill skill = new NormalAttackSkill { AttackReinforce = 1f };

        Assert.Equal(200, soldier.CalculateDecreaseHP(zombie, zombie.MakeDamageToEnemy(soldier, skill)));
    }

    [Fact]
    public void VampirismHealsTheAttackerByPartOfTheDamageDealt()
    {
        Assistant zombie = Team(ESkillType.TeamVampirismSkill);
        zombie.Hp = 40;

        BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0)).CalculateDecreaseHP(zombie, Hit(100f));
        // 40 + 100 * VampirismHealRate 0.5 = 90.
        Assert.Equal(90, zombie.Hp);
    }

    [Fact]
    public void StruggleSurvivesADeadlyHitOncePerCooldown()
    {
        Assistant zombie = Team(ESkillType.TeamStruggleSkill);
        Enemy soldier = BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0));

        // A 1000 hit would kill; Struggle leaves 1 HP and invincibility for StruggleTime = 2 s.
        zombie.OnHit(soldier, Hit(1000f));
        Assert.Equal(1, zombie.Hp);
        Assert.True(zombie.IsInvincible);
        RunSeconds(2.1f);
        Assert.False(zombie.IsInvincible);
        // This hit comes well inside StruggleCd = 10 s, so Struggle cannot save the zombie again.
        zombie.OnHit(soldier, Hit(1000f));
        Assert.False(zombie.InPlayingState());
    }
}
