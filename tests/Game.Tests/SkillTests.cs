using UnityEngine;
using Xunit;

public class SkillTests
{
    static GameUnit NewUnit(EGameUnitType type, float defense = 0f)
    {
        Engine.Reset();
        CreatureParameter param = new GameObject("CreatureParameter").AddComponent<CreatureParameter>();
        param.EquipmentSet = new EqProperty[0];
        param.BuffDrugSet = new BuffDrugProperty[0];
        param.FightFloating = new FightFloating();
        param.Init();
        GameApp.GetInstance().Init();
        ObjectPool.sGetInstance().Init();
        VFXManager.GetInstance().Init();
        GameUnit unit = new GameUnit();
        unit.GameUnitType = type;
        unit.BaseDefensePower = defense;
        unit.MaxHp = unit.Hp = 1000;
        unit.mBuffController.SetOwner(unit);
        unit.InitPSkillManager();
        return unit;
    }

    static DamageProperty Hit(float damage, ESkillType type = ESkillType.PlayerNormalAttack)
    {
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.damage = damage;
        dp.skillType = type;
        return dp;
    }

    static void RunSeconds(GameUnit unit, float seconds)
    {
        for (float end = Time.time + seconds; Time.time < end; )
        {
            Engine.Step();
            unit.mBuffController.Update();
            unit.mPassiveSkillManager.Update();
        }
    }

    [Fact]
    public void DamageTakesDefenceCriticalAndShieldForItsTimeAndIsAtLeastOne()
    {
        GameUnit unit = NewUnit(EGameUnitType.PLAYER, 20f);
        float defense = 20f * GameWorld.GetInstance().GetDefenseCoefficient();
        unit.mBuffController.AddBuff(new BuffInfo { BuffType = EBuffType.Shield, Parameter1 = 2f, Parameter2 = 0.3f }, null);
        DamageProperty dp = Hit(100f);
        dp.IsCritical = true;
        dp.CriticalDamage = 1.5f;

        Assert.Equal((int)((100f - defense) * 1.5f * 0.7f), unit.CalculateDecreaseHP(null, dp));
        RunSeconds(unit, 2.1f);
        Assert.Null(unit.mBuffController.GetBuff(EBuffType.Shield));
        Assert.Equal((int)((100f - defense) * 1.5f), unit.CalculateDecreaseHP(null, dp));
        unit.BaseDefensePower = 1000f;
        Assert.Equal(1, unit.CalculateDecreaseHP(null, dp));
    }

    [Fact]
    public void HitDebuffSlowsTheUnitForItsTimeScaledByResistence()
    {
        GameUnit unit = NewUnit(EGameUnitType.PLAYER);
        unit.mPassiveSkillManager.AddSkill(new TeamResistenceSkill(null, 0.5f));
        DamageProperty dp = Hit(10f);
        dp.debuffs = new BuffInfo[] { new BuffInfo { BuffType = EBuffType.SlowMove, Parameter1 = 4f, Parameter2 = 0.8f, Parameter3 = 0.5f } };

        unit.mBuffController.HandleNormalDebuff(dp, null);
        Assert.Equal(0.8f, ((SlowMoveDebuff)unit.mBuffController.GetBuff(EBuffType.SlowMove)).SlowRatio);
        RunSeconds(unit, 1.9f);
        Assert.NotNull(unit.mBuffController.GetBuff(EBuffType.SlowMove));
        RunSeconds(unit, 0.2f);
        Assert.Null(unit.mBuffController.GetBuff(EBuffType.SlowMove));
    }

    [Fact]
    public void PoisonTicksCasterAttackShareThroughDefenceUntilItEnds()
    {
        GameUnit unit = NewUnit(EGameUnitType.PLAYER, 20f);
        GameUnit caster = new GameUnit();
        caster.AttackPower = 50f;
        unit.mBuffController.AddBuff(new BuffInfo { BuffType = EBuffType.Poision, Parameter1 = 2.5f, Parameter2 = 1f, Parameter3 = 0.2f }, caster);

        RunSeconds(unit, 4f);
        Assert.Equal(980, unit.Hp);
        Assert.Null(unit.mBuffController.GetBuff(EBuffType.Poision));
    }

    [Fact]
    public void ImmuneDebuffEquipmentKeepsDebuffsOff()
    {
        GameUnit unit = NewUnit(EGameUnitType.PLAYER);
        EqProperty ring = new EqProperty(EqType.NONE) { eqStructList = new EqClass[] { new EqClass { type = Property.ImmuneDebuff } } };
        CreatureParameter.GetInstance().EquipmentSet = new EqProperty[] { ring };
        DamageProperty dp = Hit(10f);
        dp.debuffs = new BuffInfo[] { new BuffInfo { BuffType = EBuffType.Halt, Parameter1 = 4f } };

        unit.mBuffController.HandleNormalDebuff(dp, null);
        Assert.Null(unit.mBuffController.GetBuff(EBuffType.Halt));
    }

    [Fact]
    public void HardSkinLowersSkillDamageTakenAndIronBonesNormalDamage()
    {
        GameUnit unit = NewUnit(EGameUnitType.ASSISTANT);
        unit.mPassiveSkillManager.AddSkill(new TeamHardSkinSkill(null, 0.4f));
        unit.mPassiveSkillManager.AddSkill(new TeamIronBonesSkill(null, 0.2f));

        Assert.Equal(60, unit.CalculateDecreaseHP(null, Hit(100f, ESkillType.ShieldBash)));
        Assert.Equal(80, unit.CalculateDecreaseHP(null, Hit(100f)));
    }

    [Fact]
    public void CreatureCriticalHitDealsOneAndAHalfTimesAndRageAddsToIt()
    {
        GameUnit unit = NewUnit(EGameUnitType.ENEMY);
        unit.AttackPower = 100f;
        unit.BaseCritProbability = 1f;
        NormalAttackSkill skill = new NormalAttackSkill { AttackReinforce = 1f };
        GameUnit target = new GameUnit();

        Assert.Equal(150, target.CalculateDecreaseHP(unit, unit.MakeDamageToEnemy(target, skill)));
        unit.mPassiveSkillManager.AddSkill(new TeamRageSkill(null, 0.5f));
        unit.mPassiveSkillManager.Active();
        Assert.Equal(200, target.CalculateDecreaseHP(unit, unit.MakeDamageToEnemy(target, skill)));
    }

    [Fact]
    public void VampirismHealsTheAttackerByPartOfTheDamageDealt()
    {
        GameUnit attacker = NewUnit(EGameUnitType.ENEMY);
        new GameObject("Audio").AddComponent<AudioManager>();
        attacker.SetObject(new GameObject("attacker"));
        attacker.Hp = 500;
        attacker.mPassiveSkillManager.AddSkill(new TeamVampirismSkill(null, 0.5f));

        new GameUnit().CalculateDecreaseHP(attacker, Hit(100f));
        Assert.Equal(550, attacker.Hp);
    }

    [Fact]
    public void StruggleSurvivesADeadlyHitOncePerCooldown()
    {
        GameUnit unit = NewUnit(EGameUnitType.ENEMY);
        unit.mPassiveSkillManager.AddSkill(new TeamStruggleSkill(null, 10f, 2f));

        unit.Hp = 0;
        unit.mPassiveSkillManager.ActiveAfterDead();
        Assert.Equal(1, unit.Hp);
        Assert.True(unit.IsInvincible);
        RunSeconds(unit, 2.1f);
        Assert.False(unit.IsInvincible);
        unit.Hp = 0;
        unit.mPassiveSkillManager.ActiveAfterDead();
        Assert.Equal(0, unit.Hp);
    }
}
