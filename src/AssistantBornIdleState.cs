/*
 * Idle behaviour for an assistant that has just appeared. Start plays idle and asks for a target.
 * Each Update then chooses between following the leader, attacking and chasing, but only once the
 * animator's base layer is out of transition. The local side can attack or chase. A remote copy
 * only ever starts following, based on the follow distance. Without a target, the assistant faces
 * the leader and follows when it is too far away.
 */
using UnityEngine;

public class AssistantBornIdleState : CreatureState
{

    public AssistantBornIdleState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.IDLE);
        creature.GetTarget(true);
    }

    public override void Update(Creature creature)
    {
        Assistant assistant = creature as Assistant;
        GameUnit target = creature.GetTarget(false);

        if (null != target)
        {
            LookAtTarget(creature, Creature.CreatureIdleRotateSpeed);

            if (!(assistant.GetAnimator().IsInTransition(0)))
            {
                if (creature.IsLocal())
                {
                    float distance = Vector3.Distance(assistant.GetTransform().position, target.GetPosition());
                    // Being beyond mAttackFollowDistance from the leader makes following win over
                    // attacking, unless a focus attack is active.
                    if (assistant.GetFollowDistance() > Assistant.mAttackFollowDistance &&
                        assistant.GetActState() != EActState.FOCUS_ATTACK)
                    {
                        assistant.StartAssistantFollow();
                    }
                    else if (!assistant.TryStartAttack())
                    {
                        // If no attack could start, the assistant chases when the target is inside
                        // DETECT_RANGE or a focus attack forces it. Otherwise it follows once it
                        // is beyond mFollowDistance.
                        if (distance < creature.GetParam(EParamName.DETECT_RANGE)
                            || assistant.GetActState() == EActState.FOCUS_ATTACK)
                        {
                            assistant.StartCatch();
                        }
                        else if (assistant.GetFollowDistance() > Assistant.mFollowDistance)
                        {
                            assistant.StartAssistantFollow();
                        }
                    }
                }
                else
                {
                    // On the remote path, distance is the follow distance to the leader, not the
                    // distance to the target.
                    float distance = assistant.GetFollowDistance();
                    if ((distance > Assistant.mAttackFollowDistance &&
                         assistant.GetActState() != EActState.FOCUS_ATTACK)
                        || distance > Assistant.mFollowDistance)
                    {
                        assistant.StartAssistantFollow();
                    }
                }
            }
        }
        else
        {
            // Without a target the assistant snaps to face the leader at once instead of turning
            // gradually.
            assistant.GetTransform().LookAt(assistant.GetLeader().GetPosition());
            if (assistant.GetFollowDistance() > Assistant.mFollowDistance)
            {
                assistant.StartAssistantFollow();
            }
        }
    }
}
