/*
 * Follow state that walks the assistant toward its follow position with physics off, with only the
 * local side acting. When the assistant is very far from the leader it teleports to the leader
 * instead, unless a Halt buff is active. When it is close enough, it drops back to idle.
 */
using UnityEngine;

public class AssistantFollowState : CreatureState
{
    public AssistantFollowState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);
        creature.SetPhysicsEnable(false);
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = creature as Assistant;

        if (assistant.IsLocal())
        {
            // The teleport check comes first. A Halt buff blocks only the teleport, so a halted
            // assistant far from the leader still walks.
            if (assistant.GetLeaderDistanceSqr() > Assistant.TeleportToPlayerDistanceSqr 
                && assistant.mBuffController.GetBuff(EBuffType.Halt) == null)
            {
                assistant.TeleportToPlayer();
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust", assistant.GetTransform(), Vector3.zero, assistant.GetTransform().forward, 4);
            }
            else if (assistant.GetFollowDistance() < Assistant.mIdleDistance)
            {
                assistant.StartIdle();
            }
            else
            {
                Vector3 targetPosition = assistant.GetFollowPosition();
                assistant.MoveToward(targetPosition);
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.SetPhysicsEnable(true);
    }
}
