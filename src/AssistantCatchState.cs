/*
 * Chase state that runs the assistant toward its target, or toward TargetPosition for
 * position-based help and skill attacks, with physics off until End. Only the local side moves it
 * and tries to start attacks. It gives up and follows the leader when it strays too far in normal
 * mode or a help attack chases too long, and it drops a stalled skill attack. End restores physics
 * and resets the act state unless the next state carries on the chain, the help attack or the
 * skill.
 */
using UnityEngine;

public class AssistantCatchState : CreatureState
{

    public AssistantCatchState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);
        // The dust effect always plays; the dash effect is added only for the two skill-attack act
        // states.
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust_particle", creature.GetTransform(),
                                              Vector3.up, creature.GetTransform().forward, 0.8f);
        if (creature.GetActState() == EActState.SKILL_ATTACK || creature.GetActState() == EActState.SKILL_ATTACK_POSITION)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dash", creature.GetTransform(), Vector3.up,
                                                  creature.GetTransform().forward);
        }

        creature.SetPhysicsEnable(false);
    }

    public override void Update(Creature creature)
    {
        if (!creature.IsLocal())
            return;

        GameUnit target = creature.Target;
        if (creature.GetActState() == EActState.HELP_ATTACK_POSITION || creature.GetActState() == EActState.SKILL_ATTACK_POSITION)
        {
            creature.MoveToward(creature.TargetPosition);
        }
        else
        {
            if (null == target)
            {
                // While IsNewState is set, a missing target does not end the state; after that,
                // the assistant returns to idle.
                if (!creature.IsNewState)
                {
                    creature.StartIdle();
                }
                return;
            }
            creature.MoveToward(target.GetPosition());
        }

        if (!creature.IsNewState)
        {
            // Skill attacks try to start every frame, but normal attacks only once the attack
            // interval has run out.
            if (creature.IsSkillAttackState())
            {
                creature.TryStartAttack();
            }
            else if (creature.IsAttackIntervalTimeOut())
            {
                creature.TryStartAttack();
            }
        }

        var assistant = creature as Assistant;
        // Both time limits count from StateStartTime. With HelpAttackPositionInvalidTime 3, a help
        // attack still chasing after more than 3 seconds switches to following, and a skill attack
        // is cancelled by casting NONE.
        if ((assistant.GetActState() == EActState.NORMAL && assistant.GetLeaderDistanceSqr() > Assistant.mAttackFollowDistanceSqr)
            || (assistant.IsHelpAttackState() && Time.time - creature.StateStartTime > Assistant.HelpAttackPositionInvalidTime))
        {
            assistant.StartAssistantFollow();
        }
        else if (assistant.IsSkillAttackState() && Time.time - creature.StateStartTime > Assistant.HelpAttackPositionInvalidTime)
        {
            creature.CastSkill(EActState.NONE);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        Assistant assistant = (Assistant)creature;
        creature.SetPhysicsEnable(true);
        if (creature.GetActState() == EActState.CHAIN)
        {
            // Moving into the chain state keeps CHAIN; any other next state returns the act state
            // to NORMAL.
            if (NextState != assistant.ChainState)
            {
                creature.SetActState(EActState.NORMAL);
            }
        }
        else if (creature.IsHelpAttackState())
        {
            // The help attack survives only a move into the help-attack skill's creature state or
            // into the chain state.
            if (NextState != assistant.HelpAttackSkill.mCreatureState
                && NextState != assistant.ChainState)
            {
                assistant.OnHelpAttackEnd();
            }
        }
        else if (creature.IsSkillAttackState())
        {
            if (NextState != assistant.ChainState)
            {
                creature.SetActState(EActState.NORMAL);
                creature.SetComboColor(false);
            }
        }
    }
}
