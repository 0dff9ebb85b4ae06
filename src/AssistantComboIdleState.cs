/*
 * Combo idle state. While the local player is help-attacking, the assistant stands idle and
 * switches to combo follow once it is farther than the leader's combo follow distance from the
 * current combo unit's second follow transform.
 */
using UnityEngine;

public class AssistantComboIdleState : CreatureState
{
    public AssistantComboIdleState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.IDLE);
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = creature as Assistant;
        if (!LocalPlayer.GetInstance().IsHelpAttackState())
        {
            creature.SetState(Assistant.ASSISTANT_IDLE_STATE);
        }
        else
        {
            Transform currentComboTransform = GameUnit.CurrentComboGameUnit.FollowTransform[1];
            Vector3 selfPos = creature.GetPosition();
            Vector3 tPos = currentComboTransform.position;
            // The squared distance is compared against the squared limit, so no square root is
            // taken.
            if (Vector3.SqrMagnitude(selfPos - tPos) > assistant.GetLeader().ComboFollowDistanceSqr)
            {
                assistant.SetState(Assistant.ASSISTANT_COMBO_FOLLOW_STATE);
            }
        }
    }
}
