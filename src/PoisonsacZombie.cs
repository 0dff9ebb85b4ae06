/*
 * Configures a poison-spitting assistant. It has four range attack variants that all fire the same
 * poison bullet effect, plus VenomSpray and DeadlyVenom, each tied to its own state. The
 * help-attack slots map to the four range states, and the plain variant is the normal skill.
 * OnHitTarget adds an impact effect for range and VenomSpray hits, with a sound for the range
 * variants alone.
 */
using UnityEngine;

public class PoisonsacZombie : Assistant
{
    RangeAttackSkill mNormalRangeAttack = null;
    RangeAttackSkill mNormalRangeAttack1 = null;
    RangeAttackSkill mNormalRangeAttack2 = null;
    RangeAttackSkill mNormalRangeAttack3 = null;
    VenomSpraySkill mVenomSpraySkill = null;
    DeadlyVenomSkill mDeadlyVenomSkill = null;

    public PoisonsacZombie() : base()
    {
        mCreatureType = ECreatureType.POISONSAC_ZOMBIE;
        // Order must match EAnimNames, and the array size comes from EAnimNames.Count.
        mAnimNames = new string[(int)EAnimNames.Count] {
            "Base.Idle",
            "Base.Move",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack1",
            "Base.Attack2",
            "Base.Attack3",
            "Base.Power",
            "Base.DeadlyVenom",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
        };
    }

    public override void Init()
    {
        base.Init();

        // Each as cast yields null for a skill of another type, which makes the following VFXName
        // assignment throw.
        mNormalRangeAttack = InitSkill(ESkillType.CreatureRangeAttack) as RangeAttackSkill;
        mNormalRangeAttack.VFXName = "ZB_effect/vfx_poisonbullet";
        mNormalRangeAttack1 = InitSkill(ESkillType.CreatureRangeAttack1) as RangeAttackSkill;
        mNormalRangeAttack1.VFXName = "ZB_effect/vfx_poisonbullet";
        mNormalRangeAttack2 = InitSkill(ESkillType.CreatureRangeAttack2) as RangeAttackSkill;
        mNormalRangeAttack2.VFXName = "ZB_effect/vfx_poisonbullet";
        mNormalRangeAttack3 = InitSkill(ESkillType.CreatureRangeAttack3) as RangeAttackSkill;
        mNormalRangeAttack3.VFXName = "ZB_effect/vfx_poisonbullet";

        mVenomSpraySkill = InitSkill(ESkillType.VenomSpray, VENOM_SPRAY_STATE) as VenomSpraySkill;
        mDeadlyVenomSkill = InitSkill(ESkillType.DeadlyVenom, DEADLY_VENOM_STATE) as DeadlyVenomSkill;

        SetNormalSkill(mNormalRangeAttack, ASSISTANT_RANGE_ATTACK1);
        mHelpAttackStates[0] = ASSISTANT_RANGE_ATTACK1;
        mHelpAttackStates[1] = ASSISTANT_RANGE_ATTACK2;
        mHelpAttackStates[2] = ASSISTANT_RANGE_ATTACK3;
        mHelpAttackStates[3] = ASSISTANT_RANGE_ATTACK4;
        // Runs last, once all skills and help slots are set.
        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.CreatureRangeAttack ||
            skillType == ESkillType.CreatureRangeAttack1 ||
            skillType == ESkillType.CreatureRangeAttack2 ||
            skillType == ESkillType.CreatureRangeAttack3)
        {
            // The effect is attached to the target's transform, offset one unit up and facing
            // along the target's forward.
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_poison_hit", target.GetTransform(), Vector3.up, target.GetTransform().forward, -1.0f, false);
            target.PlaySound(ESoundName.sound_poison_hit);
        }
        else if (skillType == ESkillType.VenomSpray)
        {
            // Same effect but no sound. Any other skill type, DeadlyVenom included, gets neither.
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_poison_hit", target.GetTransform(), Vector3.up, target.GetTransform().forward, -1.0f, false);
        }
    }
}
