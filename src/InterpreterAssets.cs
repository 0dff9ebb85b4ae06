/*
 * Serializable data classes that hold tuning values for creature skills, costs, experience,
 * loyalty growth, money and drop rates; most of them are plain fields that other code fills and
 * reads. Every per-skill type derives from CreatureSkillInfo, and each creature's skill-set class
 * groups its named skill entries, with level-up values kept in CreatureSkillLevelUp and looked up
 * by key. The table-like classes pair a column enum with a header string array and size their
 * value array from the enum's count member or the header length, so the enum, the headers and the
 * array must change together. LoyaltyImprovement turns a row of values into stats by linear growth
 * per level, then a star multiplier, rounded to int.
 */
using System;

[System.Serializable]
public class UpgradeNeed
{
    public int[] Coin;
    public int[] Mithril;
}

[System.Serializable]
public class ContinueCost
{
    public int firstTime;
    public int eachTimeUp;
    public int limit;
}

[System.Serializable]
public class AssistantReviveCost
{
    public int LevelAddTime;
    public float TimeToMithrilRate;
}

[System.Serializable]
public class Cost
{
    public int Coin;
    public int Mithril;
    public int Ore;
}

[System.Serializable]
public class InfectInterval
{
    /// <summary>
    /// Number of infections and the Cost paid for them, stored beside the interval length that
    /// ToSeconds converts.
    /// </summary>
    public int InfectNum;
    public Cost InfectCost;

    /// <summary>
    /// The four parts of the interval; they are not checked against normal clock ranges, because
    /// ToSeconds adds them together rather than reading them as a clock time.
    /// </summary>
    public int Day, Hour, Min, Second;
    /// <summary>
    /// Builds a TimeSpan so the parts simply add up: Day 0, Hour 1, Min 90, Second 0 gives 3600 +
    /// 5400 = 9000 seconds. Negative parts subtract, a total past TimeSpan's range throws
    /// ArgumentOutOfRangeException, and the double total is narrowed to float.
    /// </summary>
    public float ToSeconds()
    {
        return (float)(new TimeSpan(Day, Hour, Min, Second).TotalSeconds);
    }
}


[System.Serializable]
public class BuffInfo
{

    public EBuffType BuffType;

    public float Parameter1;
    public float Parameter2;
    public float Parameter3;

    /// <summary>
    /// Copies field by field into this instance instead of taking the other reference, so later
    /// edits to bInfo do not reach this object; a null bInfo throws NullReferenceException on its
    /// first field read.
    /// </summary>
    public void CopyFrom(BuffInfo bInfo)
    {
        BuffType = bInfo.BuffType;

        Parameter1 = bInfo.Parameter1;
        Parameter2 = bInfo.Parameter2;
        Parameter3 = bInfo.Parameter3;
    }

}

/// <summary>
/// Carries the same three parameters as BuffInfo but no BuffType, so it holds only numbers and not
/// which buff they belong to.
/// </summary>
[System.Serializable]
public class BuffInfoLevelUp
{

    public float Parameter1;
    public float Parameter2;
    public float Parameter3;

}

[System.Serializable]
public class CreatureSkillLevelUp
{
    public float CoolDown;
    public float CollisionRadius;
    public float m_Force;
    public float Reinforce;
    public int AttackNum;
    /// <summary>
    /// Per-buff level-up numbers; nothing in this class ties an entry to a particular BuffInfo.
    /// </summary>
    public BuffInfoLevelUp[] Buff;
    /// <summary>
    /// Open-ended key/value numbers that GetFloatParam searches; the other fields here are fixed,
    /// named values.
    /// </summary>
    public FloatParameter[] FloatParams;

    /// <summary>
    /// Linear scan that returns the first entry whose Key equals key under ordinary case-sensitive
    /// string equality, so when keys repeat the earlier one wins. A missing key returns 0, which
    /// callers cannot tell apart from a stored 0, and a null FloatParams array throws
    /// NullReferenceException in the foreach.
    /// </summary>
    public float GetFloatParam(string key)
    {
        foreach (var v in FloatParams)
        {
            if(v.Key == key)
            {
                return v.Value;
            }
        }
        return 0f;
    }

}


/// <summary>
/// One named float searched by CreatureSkillLevelUp.GetFloatParam; Key is matched exactly, so
/// spelling and case must agree with the caller's string.
/// </summary>
[System.Serializable]
public class FloatParameter
{
    public string Key;
    public float Value;
}

[System.Serializable]
public class PushForceInfo
{
    public EPushForceDecay DecayType; // 衰减类型
    public float m_Force; // 初始推力
    public float DecayTime; // 施加推力的时间
}

/// <summary>
/// Base type for every skill entry below; the field initializers give defaults such as a 10 second
/// CoolDown, a 2 second Duration and one attack.
/// </summary>
[System.Serializable]
public class CreatureSkillInfo
{
    public float CoolDown = 10f;
    public float Duration = 2;
    public float TimeInterval = 2; // 招式间隔时间

    public float CollisionRadius = 2;
    public UnityEngine.Vector2 m_AttackCheckRange = new UnityEngine.Vector2(0, 1);

    public float AutoTargetSpeed = 5;
    public UnityEngine.Vector2 AutoTargetTime = new UnityEngine.Vector2(0, 1);

    public float ComboStartTime = 0.8f;

    public float Reinforce = 1f;
    public int AttackNum = 1;
    /// <summary>
    /// Push settings kept as one PushForceInfo object, so the decay type, force and time travel
    /// together.
    /// </summary>
    public PushForceInfo PushForce;
    /// <summary>
    /// Buffs this skill can apply; BuffProbability beside it defaults to 1.
    /// </summary>
    public BuffInfo[] Buff;
    public float BuffProbability = 1f;

    public bool IsFloatingAttack = false;
    
    public bool ForceTargetPosition = false;

    /// <summary>
    /// Level-up data; GetFloatParam reads through this field, so it must be assigned before that
    /// call.
    /// </summary>
    public CreatureSkillLevelUp SkillLevelUp;

    /// <summary>
    /// Forwards to SkillLevelUp, so a missing key yields 0 and a null SkillLevelUp throws
    /// NullReferenceException here rather than returning a default.
    /// </summary>
    public float GetFloatParam(string key)
    {
        return SkillLevelUp.GetFloatParam(key);
    }
}

//==============================战士  Soldier
[System.Serializable]
public class SoldierEnemySkill
{
    public SoldierMeleeAttackSkillInfo MeleeAttack;
    public SoldierShieldBashSkillInfo ShieldBash;
    public SoldierWhirlWindBladeSkillInfo WhirlWindBlade;
}

/// <summary>
/// The zombie set extends the enemy set with three extra melee entries and two hidden ones, reusing
/// the same skill info types.
/// </summary>
[System.Serializable]
public class SoldierZombieSkill
{
    public SoldierMeleeAttackSkillInfo MeleeAttack;
    public SoldierMeleeAttackSkillInfo MeleeAttack1;
    public SoldierMeleeAttackSkillInfo MeleeAttack2;
    public SoldierMeleeAttackSkillInfo MeleeAttack3;
    public SoldierShieldBashSkillInfo ShieldBash;
    /// <summary>
    /// HideInInspector only hides the field in Unity's Inspector; the field is still serialized, so
    /// its values persist even though designers cannot see or edit them there.
    /// </summary>
    [UnityEngine.HideInInspector]
    public SoldierDeadlyBashSkillInfo DeadlyBash;

    public SoldierWhirlWindBladeSkillInfo WhirlWindBlade;
    //战场技能
    [UnityEngine.HideInInspector]
    public SoldierStormBladeSkillInfo StormBlade;
}

/// <summary>
/// This and the next four Soldier skill types add no fields to CreatureSkillInfo; they differ from
/// it and from each other only by type name.
/// </summary>
[System.Serializable]
public class SoldierMeleeAttackSkillInfo : CreatureSkillInfo
{

}

[System.Serializable]
public class SoldierShieldBashSkillInfo : CreatureSkillInfo
{

}

[System.Serializable]
public class SoldierDeadlyBashSkillInfo : CreatureSkillInfo
{
}

[System.Serializable]
public class SoldierWhirlWindBladeSkillInfo : CreatureSkillInfo
{
}

[System.Serializable]
public class SoldierStormBladeSkillInfo : CreatureSkillInfo
{
}
//=================================大剑士  Slayer
[System.Serializable]
public class SlayerEnemySkill
{
    /// <summary>
    /// Held on the skill set rather than on any single skill, so it is shared by all three entries
    /// below.
    /// </summary>
    public float MarkMoveSpeed;
    public CreatureSkillInfo MeleeAttack;
    public SwordBlastSkillInfo SwordBlast;
    public BloodySlashSkillInfo BloodySlash;
}

[System.Serializable]
public class SlayerZombieSkill
{
    /// <summary>
    /// Four combo entries use the plain CreatureSkillInfo, with no Slayer-specific fields.
    /// </summary>
    public CreatureSkillInfo Combo1;
    public CreatureSkillInfo Combo2;
    public CreatureSkillInfo Combo3;
    public CreatureSkillInfo Combo4;

    public SwordBlastSkillInfo SwordBlast;
    [UnityEngine.HideInInspector]
    public SwordBlastSkillInfo SuperBlast;

    public BloodySlashSkillInfo BloodySlash;
    [UnityEngine.HideInInspector]
    public BloodySlashSkillInfo BloodyKill;
}

[System.Serializable]
public class BloodySlashSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// The one field BloodySlash adds to the base skill; nothing in this class says how it is
    /// scaled.
    /// </summary>
    public float SelfHeal;
}
[System.Serializable]
public class SwordBlastSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Both default to 10 for instances created in code.
    /// </summary>
    public float Speed = 10;
    public float MaxDistance = 10;
}
//=================================狂徒  Zealot

[System.Serializable]
public class ClawDanceSkillInfo : CreatureSkillInfo
{
    public int BatchNum = 3; // 一次出三招（因为是标记）
    public float LeftClawAttackTime; // VFX1攻击开始时间点(ms)
    public float RightClawAttackTime; // VFX2攻击开始时间点(ms)
}

[System.Serializable]
public class ZealotSkill
{
    public CreatureSkillInfo ComboAttack1;
    public CreatureSkillInfo ComboAttack2;
    public CreatureSkillInfo ComboAttack3;
    public CreatureSkillInfo ComboAttack4;
    public ClawDanceSkillInfo ClawDance;
    /// <summary>
    /// Shares the ClawDance name but is a plain CreatureSkillInfo, so it has none of
    /// ClawDanceSkillInfo's batch or claw-timing fields.
    /// </summary>
    public CreatureSkillInfo ClawDance3;
    //战场技能
    [UnityEngine.HideInInspector]
    public ClawDanceSkillInfo WildDance;
    [UnityEngine.HideInInspector]
    public CreatureSkillInfo WildDance3;
    //维克多专属技能
    public CreatureSkillInfo ShockingHit;
    /// <summary>
    /// Plain ShockingHit and ShockingHitPush are separate entries; only the Push variant carries
    /// the check duration, extra damage and radius fields.
    /// </summary>
    public ShockingHitSkillInfo ShockingHitPush;
}

[System.Serializable]
public class ShockingHitSkillInfo : CreatureSkillInfo
{
    public float PushCheckDuration = 3f;//检测逻辑持续时间
	public float PushHitDamage = 0.1f;//震击dance伤害加深
	public float PushRadius = 2f;//推动半径
}


//================================= 弓箭手  Archer
[System.Serializable]
public class ArcherEnemySkill
{
    public RangeAttackSkillInfo RangeAttack;
    public ArcherPenetratingShotSkillInfo PenetratingShot;
    public CurvedArrowSkillInfo CurvedArrow;
}

[System.Serializable]
public class ArcherZombieSkill
{
    /// <summary>
    /// Four range attack entries of one type, so each can hold its own GunElement bullet settings.
    /// </summary>
    public RangeAttackSkillInfo RangeAttack;
    public RangeAttackSkillInfo RangeAttack1;
    public RangeAttackSkillInfo RangeAttack2;
    public RangeAttackSkillInfo RangeAttack3;
    public ArcherPenetratingShotSkillInfo PenetratingShot;

    //战场技能
    [UnityEngine.HideInInspector]
    public ArcherBreakingShotSkillInfo BreakingShot;
    public CurvedArrowSkillInfo CurvedArrow;
    //战场技能
    [UnityEngine.HideInInspector]
    public RainOfArrowsSkillInfo RainOfArrows;

}

[System.Serializable]
public class RangeAttackSkillInfo : CreatureSkillInfo
{

    /// <summary>
    /// The one field this type adds; ArcherPenetratingShot, ArcherBreakingShot, IceSpread,
    /// LichNormalAttack, ThrowStone, Cyclone and DemolisherThrowStone inherit it.
    /// </summary>
    public GunElement BulletInfo;
}

[System.Serializable]
public class ArcherPenetratingShotSkillInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// Default of 3 for instances created in code.
    /// </summary>
    public int Times = 3;
    public float TimeStartNextAttack = 0.8f; // 决定了什么时候能开始发射下一波箭
}

[System.Serializable]
public class ArcherBreakingShotSkillInfo : RangeAttackSkillInfo
{
}

[System.Serializable]
public class CurvedArrowSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Starts as null in code-built instances; CurvedArrow and RainOfArrows declare this array
    /// separately, since neither derives from the other.
    /// </summary>
    public float[] m_ArrowVFXTime = null; // 箭丛飞出时间点(ms//VFX1)
}

[System.Serializable]
public class RainOfArrowsSkillInfo : CreatureSkillInfo
{
    public float[] m_ArrowVFXTime = null;// 箭丛飞出时间点(ms//VFX1)
}

//============================== 步枪手  Rifleman
[System.Serializable]
public class RifleAttackSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Defaults to 1 for instances created in code.
    /// </summary>
    public float AnimationPauseDuration = 1;
    public float MarkMoveSpeed = 10f; // 通过拿子弹buff,计算出抓豆子的时候速度
}

[System.Serializable]
public class ClusterGrenadeSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Main-grenade values come first; the SmallGrenade fields repeat the reinforce, timer, force
    /// and radius settings for each of the SmallGrenadeNum (default 4) small ones.
    /// </summary>
    public float ExtraDownForce = 20; // 额外的下落力
    public float TimeToExplode = 5;
    public float Force = 10;
    public float ExplodeRadius = 20;
    public int SmallGrenadeNum = 4;
    public float SmallGrenadeReinforce = 0.2f;
    public float SmallGrenadeTimeToExplode = 3;
    public float SmallGrenadeForce = 5;
    public float SmallGrenadeExplodeRadius = 10;
}

[System.Serializable]
public class RiflemanEnemySkill
{
    public RifleAttackSkillInfo NormalAttack;
    public RapidCannonSkillInfo RapidCannon;
    public ClusterGrenadeSkillInfo ClusterGrenade;
}

[System.Serializable]
public class RiflemanZombieSkill
{
    public RangeAttackSkillInfo ComboAttack1;
    public RangeAttackSkillInfo ComboAttack2;
    public RangeAttackSkillInfo ComboAttack3;
    public RangeAttackSkillInfo ComboAttack4;
    //战场技能
    [UnityEngine.HideInInspector]
    public RapidShootSkillInfo RapidShoot;
    public RapidCannonSkillInfo RapidCannon;
    public ClusterGrenadeSkillInfo ClusterGrenade;
}

[System.Serializable]
public class RapidShootSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Defaults to 0, the same default RapidCannonSkillInfo uses for its own field of this name.
    /// </summary>
    public int AnimationLoopTimes = 0;
}

[System.Serializable]
public class RapidCannonSkillInfo : CreatureSkillInfo
{
    public int AnimationLoopTimes = 0;
    public float ExplosionRadius = 0;
    public float MarkMoveSpeed = 10f; // 通过拿子弹buff,计算出抓豆子的时候速度
}

//================================ 投枪手  Javelineer
[System.Serializable]
public class JavelineerEnemySkill
{
    public CreatureSkillInfo NormalMeleeAttack;
    public RangeAttackSkillInfo NormalRangeAttack;
    public RangeAttackSkillInfo ShootingStar;
}

[System.Serializable]
public class JavelineerZombieSkill
{
    public CreatureSkillInfo NormalMeleeAttack;
    public CreatureSkillInfo ComboMeleeAttack1;
    public CreatureSkillInfo ComboMeleeAttack2;
    /// <summary>
    /// The third melee combo step is typed as a range attack, so unlike the first two it carries a
    /// GunElement.
    /// </summary>
    public RangeAttackSkillInfo ComboMeleeAttack3;
    public RangeAttackSkillInfo NormalRangeAttack;
    public RangeAttackSkillInfo ShootingStar;
    //战场技能
    public RangeAttackSkillInfo MegaStar;
}
#region 毒囊

[System.Serializable]
public class DeadlyVenomSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Declares its own BulletInfo while deriving straight from CreatureSkillInfo, so it is not a
    /// RangeAttackSkillInfo and code that checks for that type will not match it.
    /// </summary>
    public GunElement BulletInfo;
}


[System.Serializable]
public class PoisonsacZombieSkill
{
    public RangeAttackSkillInfo Combo1;
    public RangeAttackSkillInfo Combo2;
    public RangeAttackSkillInfo Combo3;
    public RangeAttackSkillInfo Combo4;

    //战场技能
    [UnityEngine.HideInInspector]
    public MultiSpraySkillInfo MultiSpray;

    //招式
    [UnityEngine.HideInInspector]
    public MultiSpraySkillInfo MultiVenom;
    /// <summary>
    /// A VenomSpraySkillInfo, defined further down with a default 45 degree half-angle.
    /// </summary>
    public VenomSpraySkillInfo VenomSpray;
    public DeadlyVenomSkillInfo DeadlyVenom;

}

#endregion


[System.Serializable]
public class MultiSpraySkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Also derives straight from CreatureSkillInfo, so these two fields are its own and not
    /// inherited from RangeAttackSkillInfo.
    /// </summary>
    public float[] BulletsDirection;
    public GunElement BulletInfo;
}




//======================================牧师==================================
[System.Serializable]
public class PriestEnemySkill
{
    public CreatureSkillInfo NormalHeal;
    public HealingPulseSkillInfo HealingPulse;
    public HealingShieldSkillInfo HealingShield;
}

[System.Serializable]
public class PriestZombieSkill
{
    //普通攻击
    [UnityEngine.HideInInspector]
    public CreatureSkillInfo Combo1;
    [UnityEngine.HideInInspector]
    public CreatureSkillInfo Combo2;
    [UnityEngine.HideInInspector]
    public CreatureSkillInfo Combo3;
    [UnityEngine.HideInInspector]
    public PriestAttack4SkillInfo Combo4;
    //普通技能
    public CreatureSkillInfo NormalHeal;
    /// <summary>
    /// The Priest enemy and zombie sets use the same NormalHeal, HealingPulse and HealingShield
    /// types; the zombie set adds four hidden combo entries.
    /// </summary>
    public HealingPulseSkillInfo HealingPulse;
    public HealingShieldSkillInfo HealingShield;

}

[System.Serializable]
public class HealingPulseSkillInfo : CreatureSkillInfo
{
    //脉冲回血系数
    public float PulseHealReinforce = 0.3f;	
	/// <summary>
	/// Defaults to 4 here, while PriestAttack4SkillInfo's PulseSpeed has no initializer and starts
	/// at 0 in code-built instances.
	/// </summary>
	public float PulseSpeed = 4f;
}

[System.Serializable]
public class HealingShieldSkillInfo : CreatureSkillInfo
{
    //脉冲回血系数
    public float PulseHealReinforce = 0.3f;
}

[System.Serializable]
public class PriestAttack4SkillInfo : CreatureSkillInfo
{
    //普通攻击触发回血系数
    public float HealReinforce;

    //脉冲速度
    public float PulseSpeed;

    //触发脉冲时间
    public float HealTriggerTime;
}

//===================================================火法 Firemage
[System.Serializable]
public class FiremageEnemySkill
{
    public RangeAttackSkillInfo NormalAttack;
    public FirePillarSkillInfo FirePillar;
    public FireShieldSkillInfo FireShield;
}

[System.Serializable]
public class FiremageZombieSkill
{
    public RangeAttackSkillInfo ComboAttack1;
    public RangeAttackSkillInfo ComboAttack2;
    public RangeAttackSkillInfo ComboAttack3;
    public RangeAttackSkillInfo ComboAttack4;
    public FirePillarSkillInfo FirePillar;
    public FireShieldSkillInfo FireShield;
}

[System.Serializable]
public class FirePillarLevelUpInfo 
{
    public float BurnReinforce; // 燃烧系数
    public float BurnDuration; // 燃烧持续时间
    public float BurnRadius; //火焰波及的范围!!
}

[System.Serializable]
public class FirePillarSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Level-up values sit in their own object beside base fields with the same three names; this
    /// class does not combine them.
    /// </summary>
    public FirePillarLevelUpInfo FirePillarLevelUp;
    public float BurnReinforce = 0.5f; // 燃烧伤害（首次伤害/系数）
    public float BurnDuration = 3; // 燃烧持续时间
    public float BurnRadius = 5f; //火焰波及的范围!!
}

[System.Serializable]
public class FireShieldSkillLevelUpInfo
{
    public float explosionRadius;
    public float explosionReinforce;
}

[System.Serializable]
public class FireShieldSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Same layout as FirePillar: a level-up object next to base fields with matching names.
    /// </summary>
    public FireShieldSkillLevelUpInfo FireShieldLevelUp;
    public float explosionRadius = 3;
    public float explosionReinforce = 5;
    /// <summary>
    /// Defaults to 1 for instances created in code.
    /// </summary>
    public float shieldDuration = 1; // 盾持续时间
}
//===================================================冰法 Icemage
[System.Serializable]
public class IcemageEnemySkill
{
    public RangeAttackSkillInfo NormalAttack;
    public RangeAttackSkillInfo IceSpike;
}

[System.Serializable]
public class IcemageZombieSkill
{
    public RangeAttackSkillInfo NormalAttack;
    public RangeAttackSkillInfo IceSpike;
    public IceSpreadSkillInfo IceSpread;
}

[System.Serializable]
public class IceSpreadSkillInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// With its inherited BulletInfo, these fields set how many fragments spread, their radius,
    /// reinforce and wait time, with defaults 3, 10, 1 and 0.3.
    /// </summary>
    public int SpreadNum = 3;
    public float FragmentRadius = 10f;
    public float FragmentReinforce = 1f; // FragmentReinforce/Reinforce应该是实际的系数了
    public float FragmentWaitTime = 0.3f;
}

//===================================================巫妖 Lich
[System.Serializable]
public class LichZombieSkill
{
    public LichNormalAttackInfo Combo1;
    public LichNormalAttackInfo Combo2;
    public LichNormalAttackInfo Combo3;
    public LichNormalAttackInfo Combo4;
    public LichDeathImpactSkillInfo DeathImpact;
    public DevilCurseSkillInfo DevilCurse;
}

[System.Serializable]
public class LichNormalAttackInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// All three Lich skill info types default HealRatio to 0.1, each declaring it separately
    /// because they share no Lich base class.
    /// </summary>
    public float HealRatio = 0.1f;
}

[System.Serializable]
public class LichDeathImpactSkillInfo : CreatureSkillInfo
{
    public float HealRatio = 0.1f;
}

[System.Serializable]
public class DevilCurseSkillInfo : CreatureSkillInfo
{
	public float HealRatio = 0.1f;
}



//===================================================骑士 Knight
[System.Serializable]
public class KnightEnemyInfo
{
    public CreatureSkillInfo NormalAttack;
    public CreatureSkillInfo RecoverAttack;
    public CreatureSkillInfo SpinAttack;
    public KnightThrowSkillInfo ThrowAttack;
    /// <summary>
    /// Stun settings for the knight; the defaults are 0.2 to enter, 0.1 to leave and a 5 second
    /// StunTime.
    /// </summary>
    public float HpEnterStun = 0.2f;
    public float HpLeaveStun = 0.1f;
    public float StunTime = 5.0f;
    /// <summary>
    /// The two attack chances default to 0.5 each, summing to 1.0.
    /// </summary>
    public float SpinAttackChance = 0.5f;
    public float ThrowAttackChance = 0.5f;
    public float SkillTimeInCatch = 3.0f;
}

[System.Serializable]
public class SurvivalKnightEnemyInfo : KnightEnemyInfo
{
    /// <summary>
    /// No initializer, so it is 0 unless set, unlike the base class chances that default to 0.5.
    /// </summary>
    public float JumpAttackChance;
    public JumpAttackSkillInfo JumpAttack;
}


[System.Serializable]
public class KnightThrowSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// MoveTime and Speed default to 3 and 10.
    /// </summary>
    public float MoveTime = 3.0f;
    public float Speed = 10.0f;
}

[System.Serializable]
public class JumpAttackSkillInfo : CreatureSkillInfo
{
    public float MarkMoveSpeed;
    public float MarkDuration;
    /// <summary>
    /// Defaults to 1, while MarkMoveSpeed and MarkDuration have no initializer and start at 0.
    /// </summary>
    public float JumpTime = 1.0f;
}


//===================================================石巨人 StoneGiant
[System.Serializable]
public class StoneGiantEnemyInfo
{
    public CreatureSkillInfo NormalAttack;
    public CreatureSkillInfo RecoverAttack;
    public ThrowStoneSkillInfo ThrowStoneAttack;
    public RushAttackSkillInfo RushAttack;
    public float HpEnterStun = 0.2f;
    public float HpLeaveStun = 0.1f;
    /// <summary>
    /// The two attack chances default to 0.5 each, summing to 1.0.
    /// </summary>
    public float RushAttackChance = 0.5f;
    public float ThrowStoneAttackChance = 0.5f;
    public float StunTime = 5.0f;
    public float SkillTimeInCatch = 5.0f;
}


[System.Serializable]
public class SurvivalStoneGiantEnemyInfo : StoneGiantEnemyInfo
{
    /// <summary>
    /// No initializer, so it is 0 unless set, unlike the base class chances.
    /// </summary>
    public float ShakeAttackChance;
    public CreatureSkillInfo ShakeAttack;
}



[System.Serializable]
public class ThrowStoneSkillInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// Defaults for the thrown stone's mark: speed 5, time 3, and stone appearance at 0.3 in state
    /// 1.
    /// </summary>
    public float MarkMoveSpeed = 5.0f;
    public float MarkMoveTime = 3.0f;
    public float StoneAppearTimeInState1 = 0.3f;
}

[System.Serializable]
public class RushAttackSkillInfo : CreatureSkillInfo
{
    public float Speed = 5.0f;
    /// <summary>
    /// State3RotateSpeed has no initializer and starts at 0, unlike the 20 default of
    /// State2AutoRotateSpeed.
    /// </summary>
    public float State2AutoRotateSpeed = 20;
    public float State3RotateSpeed;
}



//===================================================Air Elemental
// 空气精灵 Air Elemental
[System.Serializable]
public class AirElementalInfo
{
    public CreatureSkillInfo MeleeAttack;
    public RangeAttackSkillInfo ThunderBall;
    public RushAttackSkillInfo CycloneRush;
    public CreatureSkillInfo RecoverAttack;
    public ThunderSummonSkillInfo ThunderSummon;
    public float HpEnterStun = 0.2f;
    public float HpLeaveStun = 0.1f;
    public float StunTime = 5.0f;
    public float SkillTimeInCatch = 5.0f;
    /// <summary>
    /// Defaults are 0.5 each for the two chances; the intervals default to 2 and 60, and move speed
    /// to 20.
    /// </summary>
    public float ThunderBallChance = 0.5f;
    public float CycloneRushChance = 0.5f;
    public float RangeAttackInterval = 2;
    public float ThunderSummonInterval = 60;
    public float MoveToTargetSpeed = 20;
}

[System.Serializable]
public class SurvivalAirElementalInfo : AirElementalInfo
{
    /// <summary>
    /// Defaults to 0 unless set, like the other Survival subclass chances.
    /// </summary>
    public float SpikeChance;
    public SpikeSkillInfo SpikeAttack;
}


[System.Serializable]
public class ThunderSummonSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// BatchNum, BatchInterval and MarkDuration default to 3, 1 and 1.
    /// </summary>
    public int BatchNum = 3;
    public float BatchInterval = 1.0f;
    public float MarkDuration = 1.0f;
}

//===================================================龙
[System.Serializable]
public class DragonEnemyInfo
{
    /// <summary>
    /// No initializer, so it is 0 unless set, unlike the rise and land speeds below that default to
    /// 5.
    /// </summary>
    public float FlyMoveSpeed;

    public PounceAttackSkillInfo PounceAttack;
    public FlameAttackSkillInfo FlameAttack;
    public RangeAttackSkillInfo FlyRangeAttack;
    public RushAttackSkillInfo FlySprintAttack;
    public CreatureSkillInfo RecoverAttack;
    public float HpEnterStun = 0.2f;
    public float HpLeaveStun = 0.1f;
    public float StunTime = 5.0f;
    public float LandStayTime = 30;
    public float FlyStayTime = 20;
    /// <summary>
    /// The land pair LandPounce/LandFlame and the fly pair FlyRange/FlySprint each default to 0.5 +
    /// 0.5 = 1.0.
    /// </summary>
    public float SprintLandChance = 0.5f;
    public float SprintHeight = 1;
    public float LandPounce = 0.5f;
    public float LandFlame = 0.5f;
    public float FlyRange = 0.5f;
    public float FlySprint = 0.5f;
    public float RiseSpeed = 5;
    public float RiseHeight = 5;
    public float LandSpeed = 5;
}


[System.Serializable]
public class SurvivalDragonEnemyInfo : DragonEnemyInfo
{
    //随机概率

    public float CryAttackChance;
    /// <summary>
    /// CryAttack comes with its own chance, while FireBurnAttack has no chance field in this class.
    /// </summary>
    public CreatureSkillInfo CryAttack;

    public CreatureSkillInfo FireBurnAttack;
}

[System.Serializable]
public class FlameAttackSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// Defaults are 0.4 for the flame, 0.8 for the fire burn, and 20 for FireBurnDistance.
    /// </summary>
    public float ShowFlameTime = 0.4f;
    public float ShowFireBurnTime = 0.8f;
    public float FireBurnDistance = 20;
}

[System.Serializable]
public class PounceAttackSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// No initializers, so both start at zero in code-built instances.
    /// </summary>
    public UnityEngine.Vector2 AutoRotationTime;
    public float AutoRotationSpeed;
}

//===================================================大法师 Archmage
[System.Serializable]
public class ArchmageEnemyInfo
{
    public LightingRaySkillInfo LightningRayAttack;
    public SpikeSkillInfo SpikeAttack;
    public CycloneSkillInfo CycloneAttack;
    public CreatureSkillInfo RecoverAttack;
    public float HpEnterStun = 0.2f;
    public float HpLeaveStun = 0.1f;
    public float StunTime = 5.0f;
    /// <summary>
    /// The three chance defaults, 0.3 + 0.3 + 0.4, sum to 1.0.
    /// </summary>
    public float LightingRayAttackChance = 0.3f;
    public float SpikeAttackChance = 0.3f;
    public float CycloneAttackChance = 0.4f;
}


[System.Serializable]
public class SurvivalArchmageEnemyInfo : ArchmageEnemyInfo
{
    /// <summary>
    /// Defaults to 0 unless set.
    /// </summary>
    public float BlackHoleChance;
    public BlackHoleSkillInfo BlackHoleAttack;
}

[System.Serializable]
public class BlackHoleSkillInfo : CreatureSkillInfo
{
    /// <summary>
    /// None of the three fields has an initializer, so all start at 0.
    /// </summary>
    public float CenterRadius;
    public float CenterReinforce;
    public float PullSpeed;
}



[System.Serializable]
public class LightingRaySkillInfo : CreatureSkillInfo
{
    public float State1RotateSpeed = 60.0f;
}


[System.Serializable]
public class SpikeSkillInfo : CreatureSkillInfo
{
    public float MarkMoveSpeed;
    /// <summary>
    /// Defaults are BatchNum 5, MarkLastTime 1 and MarkWaitTime 1; MarkMoveSpeed starts at 0.
    /// </summary>
    public int BatchNum = 5;
    public float MarkLastTime = 1.0f;
    public float MarkWaitTime = 1f;
}


[System.Serializable]
public class CycloneSkillInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// Defaults are 3 batches of 4 cyclones with an interval of 3; OffsetAngle starts at 0.
    /// </summary>
    public float OffsetAngle;
    public int CycloneBatchNum = 3;
    public int CycloneNum = 4;
    public float Interval = 3;
}

//===================================================演练场使用的小怪==============================================
// 石小怪 
[System.Serializable]
public class SmallEleStoneEnemyInfo
{
    /// <summary>
    /// The stone and air small-monster types have identical fields and differ only by type name.
    /// </summary>
    public CreatureSkillInfo MeleeAttack;
    public RushAttackSkillInfo RushAttack;
}

//风小怪
[System.Serializable]
public class SmallEleAirEnemyInfo
{
    public CreatureSkillInfo MeleeAttack;
    public RushAttackSkillInfo RushAttack;
}

/// <summary>
/// 暗小怪
/// </summary>
[System.Serializable]
public class SmallEleDarkEnemyInfo
{
    public CreatureSkillInfo MeleeAttack;

    public SpikeSkillInfo SpikeSkill;
}

//工程车
[System.Serializable]
public class DemolisherGearEnemyInfo
{
    public DemolisherThrowStoneSkillInfo ThrowStoneSkill;
}

[System.Serializable]
public class DemolisherThrowStoneSkillInfo : RangeAttackSkillInfo
{
    /// <summary>
    /// Vector2 defaulting to (5, 10); the other defaults are move speed 5, move time 3, attack
    /// interval 8 and parabola gravity 20.
    /// </summary>
    public UnityEngine.Vector2 MarkRadius = new UnityEngine.Vector2(5, 10);
    public float MarkMoveSpeed = 5.0f;
    public float MarkMoveTime = 3.0f;
    public float AttackInterval = 8;
    public float ParabolaGravity = 20;
}

#region 招式: 飞散
[System.Serializable]
public class VenomSpraySkillInfo : CreatureSkillInfo
{
    public float HalfAngleInDegrees = 45;
}
#endregion


[System.Serializable]
public class CreatureParam
{
    /// <summary>
    /// Unlabeled parameter array keyed to a creature by the mCreatureType string, which defaults to
    /// "No Id" until set.
    /// </summary>
    public float[] mParams;
    public string mCreatureType = "No Id";
}


[System.Serializable]
public class Experience
{
    /// <summary>
    /// Sized from sExps.Length, which is 2. The static header array is set up before any instance
    /// is built, so the textual order here does not matter, and ColumnName values index this array.
    /// </summary>
    public int[] m_ExperienceColumn = new int[sExps.Length];

    public enum ColumnName
    {
        Experience_InKilled = 0,
        Experience_Upgraded,
    }

    public static string[] sExps = new string[]{
        "被击杀经验",
        "升级经验"
    };
}

[System.Serializable]
public class BossRewardAndExperience
{
    public ECreatureType m_BossType;
    /// <summary>
    /// Sized by Boss_Reward_Num, which is 5 and matches the five headers in sBossRewards, so
    /// indexes run from Experience_InKilled (0) to Arena_Experience (4).
    /// </summary>
    public int[] m_RewardList = new int[(int)ColumnName.Boss_Reward_Num];

    public static string[] sBossRewards = new string[]{
        "击杀经验",
        "击杀忠诚值",
        "金钱",
        "份数",
		"竞技场经验"
    };

    /// <summary>
    /// Boss_Reward_Num must stay last; it serves as the count that sizes m_RewardList, and a new
    /// column has to go before it with a matching header added.
    /// </summary>
    public enum ColumnName
    {
        Experience_InKilled = 0,
        Loyalty_InKilled,
        Money_InKilled,
        Money_DepartAmount,
        Arena_Experience,
        Boss_Reward_Num,
    }
}

[System.Serializable]
public class LoyaltyImprovement
{
    /// <summary>
    /// Num_Improve is the count, 12. The first six entries are level growth pairs, each a value at
    /// level 1 and an amount added per level; the last six are star pairs, each a base multiplier
    /// and an amount added per star.
    /// </summary>
    public enum EColumn
    {
        Hp_Improve_At_1 = 0,
        Hp_Improve_Per_1,
        AttackPower_Improve_At_1,
        AttackPower_Improve_Per_1,
        DefensePower_Improve_At_1,
        DefensePower_Improve_Per_1,
        Stars_Improve_BaseHp,
        Stars_Improve_BaseAttak,
        Stars_Improve_BaseDefense,
        Stars_Increase_Hp,
        Stars_Increase_Attack,
        Stars_Increase_Defense,
        Num_Improve,
    };
    /// <summary>
    /// Twelve headers in the same order as EColumn, so header i labels m_Improvements[i].
    /// </summary>
    public static string[] ColumnNames = new string[]{
        "1级提升HP",
        "每升1级额外HP",
        "1级提升攻击力",
        "每升一级额外攻击力",
        "1级提升防御力",
        "每升一级额外防御力",
        "1星额外加成hp",
        "1星额外加成攻击",
        "1星额外加成防御",
        "每一星额外加成HP",
        "每一星额外加成攻击",
        "每一星额外加成防御",
    };
    public float[] m_Improvements = new float[(int)EColumn.Num_Improve];

    /// <summary>
    /// RowNames follows this order one for one; Improve_Num, 12, is the count and must stay last.
    /// </summary>
    public enum ERow
    {
        Improve_Soldier = 0, //战士
        Improve_Warrior, //武士
        Improve_Zealot, //狂徒
        Improve_Archer, //弓箭手
        Improve_Rifleman, //火枪手
        Improve_PoisonSac,//毒囊
        Improve_FireMage,//火法
        Improve_IceMage, //冰法
        Improve_Lich, //巫妖
        Improve_Priest,//牧师
        Improve_Slayer, //大剑士
        Improve_Javelineer, //投枪手
        Improve_Num,
    };
    public static string[] RowNames = new string[]{
        "战士",
        "武士",
        "狂徒",
        "弓箭手",
        "火枪手",
        "毒囊",
        "火法",
        "冰法",
        "巫妖",
        "牧师",
        "大剑士",
        "投枪手",
    };

    /// <summary>
    /// Attack = At_1 + (lv - 1) * Per_1. When starsLv &gt; 0 it is multiplied by BaseAttak +
    /// (starsLv - 1) * Increase_Attack, and starsLv 0 or less skips the multiplier. Example: At_1
    /// 10, Per_1 2, lv 5 gives 18; starsLv 3 with 1.5 and 0.25 gives a multiplier of 2.0, so 36. A
    /// zero base multiplier at starsLv 1 yields 0.
    /// </summary>
    public int GetAttackImproved(int lv, int starsLv)
    {
        float AttackBase = m_Improvements[(int)EColumn.AttackPower_Improve_At_1];
        AttackBase += ((lv - 1) * m_Improvements[(int)EColumn.AttackPower_Improve_Per_1]);
        if (starsLv > 0)
        {
            float starsReinforce = m_Improvements[(int)EColumn.Stars_Improve_BaseAttak];
            starsReinforce += (starsLv - 1) * m_Improvements[(int)EColumn.Stars_Increase_Attack];
            AttackBase = AttackBase * starsReinforce;
        }
        // Mathf.RoundToInt sends an exact .5 to the nearest even integer, so 18.5 becomes 18 and
        // 19.5 becomes 20.
        return UnityEngine.Mathf.RoundToInt(AttackBase);
    }

    /// <summary>
    /// Same formula as attack with the defense columns. Example: At_1 4, Per_1 1, lv 1 gives 4;
    /// starsLv 2 with 1.2 and 0.1 gives a multiplier of 1.3, so 5.2 rounds to 5.
    /// </summary>
    public int GetDefenseImproved(int lv, int starsLv)
    {
        float DefenseBase = m_Improvements[(int)EColumn.DefensePower_Improve_At_1];
        DefenseBase += ((lv - 1) * m_Improvements[(int)EColumn.DefensePower_Improve_Per_1]);
        if (starsLv > 0)
        {
            float starsReinforce = m_Improvements[(int)EColumn.Stars_Improve_BaseDefense];
            starsReinforce += (starsLv - 1) * m_Improvements[(int)EColumn.Stars_Increase_Defense];
            DefenseBase = DefenseBase * starsReinforce;
        }
        return UnityEngine.Mathf.RoundToInt(DefenseBase);
    }

    /// <summary>
    /// Same formula with the HP columns. Example: At_1 100, Per_1 20, lv 3 gives 140; starsLv 1
    /// multiplies by Stars_Improve_BaseHp alone, so 1.1 gives 154. An lv of 0 subtracts one Per_1
    /// step.
    /// </summary>
    public int GetHpImproved(int lv, int starsLv)
    {
        float HpBase = m_Improvements[(int)EColumn.Hp_Improve_At_1];
        HpBase += ((lv - 1) * m_Improvements[(int)EColumn.Hp_Improve_Per_1]);
        if (starsLv > 0)
        {
            float starsReinforce = m_Improvements[(int)EColumn.Stars_Improve_BaseHp];
            starsReinforce += (starsLv - 1) * m_Improvements[(int)EColumn.Stars_Increase_Hp];
            HpBase = HpBase * starsReinforce;
        }
        return UnityEngine.Mathf.RoundToInt(HpBase);
    }
}

[System.Serializable]
public class CreatureMoney
{
    /// <summary>
    /// Num, 4, is the count that sizes m_Rows and must stay last; ColumnNames has four headers in
    /// the same order.
    /// </summary>
    public enum EColumn
    {
        Money_LevelUp = 0,
        Money_dismission,
        ExternalMoney_LevelUp,
        ExternalMoney_Dismission,
        Num,
    };

    public static string[] ColumnNames = new string[]{
        "升到此级所需金币",
        "解雇此级返回金币",
        "每1星升级额外金币",
        "每1星解雇额外返回金币"
        };

    /// <summary>
    /// Integer amounts indexed by EColumn; no rounding happens here.
    /// </summary>
    public int[] m_Rows = new int[(int)EColumn.Num];
}

[System.Serializable]
public class ZombieDropRate
{
    /// <summary>
    /// Six headers aligned one for one with CreatureTypes below, so index i names CreatureTypes[i].
    /// </summary>
    public static string[] ColumnNames = new string[]{
        "战士",
        "大剑士",
        "弓箭手",
        "火枪手",
        "法师",
        "牧师"
    };

    /// <summary>
    /// Index i pairs this creature type with m_Rates[i] and ColumnNames[i]; adding a creature means
    /// extending both static arrays in the same order.
    /// </summary>
    public static ECreatureType[] CreatureTypes = new ECreatureType[]
    {
        ECreatureType.SOLDIER_ENEMY,
        ECreatureType.SLAYER_ENEMY,
        ECreatureType.ARCHER_ENEMY,
        ECreatureType.RIFLEMAN_ENENMY,
        ECreatureType.FIREMAGE_ENEMY,
        ECreatureType.PRIEST_ENEMY,
    };

    /// <summary>
    /// Sized from ColumnNames.Length (6), so a header added without a matching CreatureTypes entry
    /// leaves a rate with no creature type.
    /// </summary>
    public float[] m_Rates = new float[ColumnNames.Length];
}
