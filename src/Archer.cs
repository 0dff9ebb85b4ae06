/*
 * Archer enemy. The constructor fixes its creature type and animator state names, Init equips a
 * basic ranged attack plus two skills with their effect prefabs, and hits from the two
 * straight-shot attacks play a sharp impact sound.
 */
using UnityEngine;

public class Archer : Enemy
{
    public Archer()
    {
        mCreatureType = ECreatureType.ARCHER_ENEMY;
        // Fifteen names; the entries at indices 7 to 9 are single spaces.
        mAnimNames = new string[] { "Base.Idle", "Base.Run", "Base.Attack", "Base.BeHit", "Base.Stun", "Base.Floating", "Base.Dead", " ", " ", " ",
            "Base.Power", "Base.CurvedArrow", "Base.Lying", "Base.GetUp", "Base.GetDown" };
    }

    private RangeAttackSkill mNormalRangeAttack;
    private PenetratingShotSkill PenetratingShotSkill;
    private CurvedArrowSkill mCurvedArrowSkill;

    public override void Init()
    {
        base.Init();
        mNormalRangeAttack = InitNormalSkill(ESkillType.CreatureRangeAttack, Creature.RANGE_ATTACK_STATE) as RangeAttackSkill;
		mNormalRangeAttack.VFXName = "ZB_effect/vfx_Arrow_Attack";
        PenetratingShotSkill = InitSkill(ESkillType.PenetratingShot, Creature.PENETRATING_SHOT_STATE) as PenetratingShotSkill;
		PenetratingShotSkill.VFXName = "ZB_effect/vfx_Arrow_PowerShot01";
        mCurvedArrowSkill = InitSkill(ESkillType.CurvedArrow, Creature.CURVED_ARROW_STATE) as CurvedArrowSkill;
		mCurvedArrowSkill.VFXName = "ZB_effect/vfx_zomarcher_curvearrow";
        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        switch (skillType)
        {
            // Curved arrow hits match neither case and play no sound here.
            case ESkillType.CreatureRangeAttack:
            case ESkillType.PenetratingShot:
                target.PlaySound(ESoundName.sound_hit_sharp);
                break;
        }
    }
}
