/*
 * Base for the creature states. Start runs on entry, Update while the state is active, and End on
 * exit with the next state passed in, so a subclass can tell a hand-off from an interruption. End
 * clears the creature's state and, for attack states, finishes the attack. Shared helpers turn a
 * creature toward its target and drive assistant combos.
 */
using UnityEngine;

public class CreatureState : GameUnitState
{
    /// <summary>
    /// The animation and skill a configured state uses; attack subclasses read mSkillType to reset
    /// and fire their skill.
    /// </summary>
    public ECreatureAnim mAnim;
    public ESkillType mSkillType;

    public CreatureState()
    {
    }
    public virtual void Start(Creature creature)
    {

    }
    public virtual void Update(Creature creature)
    {

    }
    public virtual void End(Creature creature, CreatureState NextState = null)
    {
        creature.ClearState();

        if (IsAttackState)
        {
            creature.FinishAttack();
        }
    }

    /// <summary>
    /// With no rate (the -1 default) the creature snaps to face the point, with height flattened to
    /// its own so it stays upright; a rate turns it gradually instead. Positional act states aim at
    /// TargetLookPosition and others at Target; with no target it does nothing.
    /// </summary>
    public void LookAtTarget(Creature creature, float degreesPerSecond = -1)
    {
        if (creature.GetActState() == EActState.HELP_ATTACK_POSITION
                || creature.GetActState() == EActState.SKILL_ATTACK_POSITION)
        {
            if (degreesPerSecond < 0)
            {
                Vector3 lookPos = creature.TargetLookPosition;
                lookPos.y = creature.GetPosition().y;
                creature.GetTransform().LookAt(lookPos);
            }
            else
            {
                creature.TurnTo(creature.TargetLookPosition, degreesPerSecond, 1);
            }
        }
        else if (creature.Target != null)
        {
            if (degreesPerSecond < 0)
            {
                Vector3 lookPos = creature.Target.GetPosition();
                lookPos.y = creature.GetPosition().y;
                creature.GetTransform().LookAt(lookPos);
            }
            else
            {
                creature.TurnTo(creature.Target.GetPosition(), degreesPerSecond, 1);
            }

        }
    }

    /// <summary>
    /// From the skill's combo start time, and only if NextActState is empty, it chains into the
    /// next help attack state. The target is the current one while it still plays, otherwise the
    /// last enemy hit; with neither, the assistant idles. A positional help attack becomes a plain
    /// one when it chains.
    /// </summary>
    protected void UpdateComboContinue(Assistant assist, ESkillType skillType)
    {
        if (assist.Target != null)
        {
            assist.DoAutoTarget(assist.Target, skillType, false);
        }


        ICharacterSkill skill = assist.GetSkill(skillType);
        if (assist.CurrentAnimTime >= skill.ComboStartTime && assist.NextActState == EActState.NONE)
        {
            bool hasJob = false;


            if (IsInPlayingState(assist.Target))
            {
                hasJob = true;
            }
            else
            {
                assist.HelpAttackTarget = assist.GetLastHitEnemy();
                if (assist.HelpAttackTarget != null)
                {
                    hasJob = true;
                    assist.Target = assist.HelpAttackTarget;
                }
            }

            if (hasJob)
            {
                if (assist.GetActState() == EActState.HELP_ATTACK_POSITION)
                {
                    assist.SetActState(EActState.HELP_ATTACK);
                }

                CreatureState state = assist.GetNextHelpAttackState(this);
                assist.SetState(state, true);
            }
            else
            {
                assist.StartIdle();
            }
   
        }
    }

    /// <summary>
    /// A leader farther away than the attack follow distance pulls the assistant back, unless it is
    /// focus attacking. Otherwise, at the end of the animation, a queued help attack starts from
    /// the current distance and the queue is cleared so it runs once; with nothing queued the
    /// assistant idles.
    /// </summary>
    protected void UpdateComboEnd(Assistant assist)
    {
        if (assist.GetLeaderDistanceSqr() > Assistant.mAttackFollowDistanceSqr
                    && assist.GetActState() != EActState.FOCUS_ATTACK)
        {
            assist.StartAssistantFollow();
        }
        else if (assist.CurrentAnimTime > 0.9)
        {
            if (assist.NextActState == EActState.HELP_ATTACK)
            {
                // A queued target that has stopped playing gives idle instead.
                if (IsInPlayingState(assist.HelpAttackTarget))
                {
                    float dist = Vector3.Distance(assist.GetPosition(), assist.HelpAttackTarget.GetPosition());
                    assist.DoHelpAttack(dist, assist.NextActState);
                }
                else
                {
                    assist.StartIdle();
                }

                assist.NextActState = EActState.NONE;
            }
            else if (assist.NextActState == EActState.HELP_ATTACK_POSITION)
            {
                float dist = Vector3.Distance(assist.GetPosition(), assist.TargetPosition);
                assist.DoHelpAttack(dist, assist.NextActState);
                assist.NextActState = EActState.NONE;
            }
            else
            {
                assist.StartIdle();
            }
        }
    }

    /// <summary>
    /// Picks a follow slot on the current combo unit: a player's slot by this assistant's index, or
    /// another assistant's slot 0 or 1 by that assistant's index. When toIdle is set and the
    /// assistant is within the leader's combo idle distance, it enters combo idle; otherwise the
    /// local copy moves there without turning.
    /// </summary>
    protected void MoveBack(Assistant assist, bool toIdle = true)
    {
        Transform target;
        if (GameUnit.CurrentComboGameUnit.GameUnitType == EGameUnitType.PLAYER)
        {
            target = GameUnit.CurrentComboGameUnit.FollowTransform[assist.mIndex];
        }
        else
        {
            Assistant otherAssist = GameUnit.CurrentComboGameUnit as Assistant;
            if (otherAssist.mIndex == 0)
            {
                target = GameUnit.CurrentComboGameUnit.FollowTransform[0];
            }
            else
            {
                target = GameUnit.CurrentComboGameUnit.FollowTransform[1];
            }
        }

        if (toIdle == true
            && Vector3.SqrMagnitude(assist.GetPosition() - target.position)
                < assist.GetLeader().ComboIdleDistanceSqr)
        {
            assist.SetState(Assistant.ASSISTANT_COMBO_IDLE_STATE, true);
        }
        else if (assist.IsLocal())
        {
            assist.MoveTowardWithoutChangeOrientation(target.position);
        }
    }
}
