/*
 * Adds boss-wide rules to Enemy: stun and freeze are refused while already stunned, in a skill
 * state or in the floating-to-get-up sequence. TryStartAttack enters the current skill's state
 * only when the target is in range.
 */
using UnityEngine;

public class Boss : Enemy
{
    protected SkillChanceData[] mSkillChanceArray;
    protected SkillChanceData[] mCatchSkillChanceArray;

    public Boss()
        : base()
    {
    }

    public override bool CanChangeToStunState(DamageProperty dp)
    {
        if (mState == STUN_STATE || IsInSkillState() || isInFloatingToGetUpState())
        {
            return false;
        }

        return base.CanChangeToStunState(dp);
    }

    public override bool CanChangeToFrozenState(DamageProperty dp)
    {
        if (mState == STUN_STATE || IsInSkillState() || isInFloatingToGetUpState())
        {
            return false;
        }

        return base.CanChangeToFrozenState(dp);
    }

    public override bool TryStartAttack()
    {
        if (Target != null && CurrentSkill != null && CurrentSkill.IsInRange(Target))
        {
            OnSkillCast();
            SetState(CurrentSkill.mCreatureState, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hook called before the skill state is set; it does nothing here.
    /// </summary>
    public virtual void OnSkillCast()
    {

    }
}
