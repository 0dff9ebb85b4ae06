/*
 * Sets up a fire-casting assistant. The constructor fills the animation name table, Init builds
 * its skills and help-attack states, and the overrides handle hits and death. Init must run before
 * StartDead, because StartDead dereferences the fire shield skill that Init creates. All four
 * range attack variants share one projectile effect and one sound. OnHitTarget plays the impact
 * sound for exactly those four variants and for nothing else.
 */
using UnityEngine;

public class FiremageZombie : Assistant
{
    RangeAttackSkill mNormalAttackSkill = null;
    FirePillarSkill mFirePillarSkill = null;
    FireShieldSkill mFireShieldSkill = null;

    public FiremageZombie()
        : base()
    {
        mCreatureType = ECreatureType.FIREMAGE_ZOMBIE;
        // The table is indexed by EAnimNames, so entries must stay in the enum's order. Its size
        // is the constant EAnimNames.Count, so a different number of entries fails to compile.
        mAnimNames = new string[(int)EAnimNames.Count] {
            "Base.Idle",
            "Base.run",
            "Base.Attack1",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack2",
            "Base.Attack3",
            "Base.Attack4",
            "Base.FirePillar",
            " ",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
        };
    }

    public override void Init()
    {
        base.Init();

        mNormalAttackSkill = InitSkill(ESkillType.CreatureRangeAttack) as RangeAttackSkill;
        mNormalAttackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
        mNormalAttackSkill.Sound = ESoundName.sound_fireball;

        // The three numbered variants are not kept in fields; only their effect and sound are set
        // here, through one reused local. Because of the as cast, a skill of another type leaves
        // the local null and the next assignment throws.
        RangeAttackSkill attackSkill = InitSkill(ESkillType.CreatureRangeAttack1) as RangeAttackSkill;
        attackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
        attackSkill.Sound = ESoundName.sound_fireball;
        attackSkill = InitSkill(ESkillType.CreatureRangeAttack2) as RangeAttackSkill;
        attackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
        attackSkill.Sound = ESoundName.sound_fireball;
        attackSkill = InitSkill(ESkillType.CreatureRangeAttack3) as RangeAttackSkill;
        attackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
        attackSkill.Sound = ESoundName.sound_fireball;

        mFirePillarSkill = InitSkill(ESkillType.FirePillar, FIRE_PILLAR_STATE) as FirePillarSkill;

        mFireShieldSkill = InitSkill(ESkillType.FireShield, FIRE_SHIELD_STATE) as FireShieldSkill;

        SetNormalSkill(mNormalAttackSkill, ASSISTANT_RANGE_ATTACK1);

        // Help-attack slots 0 to 3 map to the four range attack states. SetRandomSkill runs last,
        // after every skill and slot is set.
        mHelpAttackStates[0] = ASSISTANT_RANGE_ATTACK1;
        mHelpAttackStates[1] = ASSISTANT_RANGE_ATTACK2;
        mHelpAttackStates[2] = ASSISTANT_RANGE_ATTACK3;
        mHelpAttackStates[3] = ASSISTANT_RANGE_ATTACK4;

        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.CreatureRangeAttack ||
            skillType == ESkillType.CreatureRangeAttack1 ||
            skillType == ESkillType.CreatureRangeAttack2 ||
            skillType == ESkillType.CreatureRangeAttack3) {
            target.PlaySound(ESoundName.sound_firehit);
        }
    }

    public override void StartDead()
    {
        base.StartDead();

        // This runs after base death handling. mFireShieldSkill is still null if Init never ran.
        mFireShieldSkill.Clear();
    }
}
