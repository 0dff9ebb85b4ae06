/*
 * Plays one configured animation as a skill step, facing the target and optionally invincible. At
 * 0.9 it either reports the finished step to the creature or moves straight into mNextState.
 */
using UnityEngine;

public class CreaturePlayAnimState : CreatureState
{
    public ECreatureAnim mAnim;

    public CreatureState mNextState;

    /// <summary>
    /// When set, isCanBeHit is false for the whole state; End restores it.
    /// </summary>
    public bool mIsInvincible;

    /// <summary>
    /// Chooses mNextState over OnSkillStateFinish when the animation ends.
    /// </summary>
    public bool mIsFirstSkill;

    public CreaturePlayAnimState()
        :base()
    {

    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)mAnim);

        creature.isCanBeHit = !mIsInvincible;
    }
    public override void Update(Creature creature)
    {
        if (creature.Target != null)
        {
            creature.TurnTo(creature.Target.GetPosition(), 360, 1);
        }

        if (creature.IsNewState == false)
        {
            if (creature.CurrentAnimTime > 0.9f)
            {
                if (mIsFirstSkill == false)
                {
                    creature.OnSkillStateFinish(this);
                }
                else
                {
                    creature.SetState(mNextState, true);
                }
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.isCanBeHit = true;
    }
}
