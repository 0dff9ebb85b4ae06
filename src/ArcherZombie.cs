/*
 * Defines an archer-type assistant creature. The constructor fixes its creature type and animation
 * state names. Init registers its ranged skills with their effect paths and help-attack states.
 * OnHitTarget plays a sharp hit sound for arrow skills.
 */
using UnityEngine;

public class ArcherZombie : Assistant
{
    private RangeAttackSkill mNormalRangeAttack;
    private RangeAttackSkill mNormalRangeAttack1;
    private RangeAttackSkill mNormalRangeAttack2;
    private RangeAttackSkill mNormalRangeAttack3;
    private PenetratingShotSkill PenetratingShotSkill;
    private CurvedArrowSkill mCurvedArrowSkill;

    public ArcherZombie()
    {
        mCreatureType = ECreatureType.ARCHER_ZOMBIE;

        mAnimNames = new string[] 
        { 
            "Base.Idle",
            "Base.Run",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack1",
            "Base.Attack2",
            "Base.Attack3",
            "Base.Power",
            "Base.CurvedArrow",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown"
        };
    }

    public override void Init()
    {
        // base.Init runs first so the base-class setup is in place before this class registers its
        // skills.
        base.Init();

        // Each direct cast throws InvalidCastException if InitSkill returns another skill class
        // for that type; the four normal attacks differ only in skill type, and the fourth uses an
        // uppercut effect.
        mNormalRangeAttack = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack, null);
        mNormalRangeAttack.VFXName = "ZB_effect/vfx_Arrow_Attack";
        mNormalRangeAttack1 = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack1, null);
        mNormalRangeAttack1.VFXName = "ZB_effect/vfx_Arrow_Attack";
        mNormalRangeAttack2 = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack2, null);
        mNormalRangeAttack2.VFXName = "ZB_effect/vfx_Arrow_Attack";
        mNormalRangeAttack3 = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack3, null);
        mNormalRangeAttack3.VFXName = "ZB_effect/vfx_Arrow_Uppercut01";

        PenetratingShotSkill = (PenetratingShotSkill)this.InitSkill(ESkillType.PenetratingShot, PENETRATING_SHOT_STATE);
        PenetratingShotSkill.VFXName = "ZB_effect/vfx_Arrow_PowerShot01";
        // Unlike the casts above, as yields null on a type mismatch, so the VFXName assignment
        // below relies on InitSkill returning a CurvedArrowSkill.
        mCurvedArrowSkill = this.InitSkill(ESkillType.CurvedArrow, Creature.CURVED_ARROW_STATE) as CurvedArrowSkill;
        mCurvedArrowSkill.VFXName = "ZB_effect/vfx_zomarcher_curvearrow";
        
        SetNormalSkill(mNormalRangeAttack, ASSISTANT_RANGE_ATTACK1);
        // Four help-attack states fill slots 0 to 3, so the inherited array needs at least four
        // entries.
        mHelpAttackStates[0] = ASSISTANT_RANGE_ATTACK1;
        mHelpAttackStates[1] = ASSISTANT_RANGE_ATTACK2;
        mHelpAttackStates[2] = ASSISTANT_RANGE_ATTACK3;
        mHelpAttackStates[3] = ASSISTANT_RANGE_ATTACK4;
        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // Only these arrow-type skills make the target play the sharp hit sound; every other skill
        // type hits silently here, and no base handler is called.
        if (skillType == ESkillType.CreatureRangeAttack ||
            skillType == ESkillType.CreatureRangeAttack1 ||
            skillType == ESkillType.CreatureRangeAttack2 ||
            skillType == ESkillType.CreatureRangeAttack3 ||
            skillType == ESkillType.PenetratingShot ||
            skillType == ESkillType.BreakingShot)
        {
            target.PlaySound(ESoundName.sound_hit_sharp);
        }
    }
}
