/*
 * Leave state that walks the assistant out of the scene and removes it. Start puts it on the
 * floor-only physics layer, cuts its base speed to 75% and gives it 3 seconds. Update removes it
 * once its skinned mesh is off-screen or the time is up. Until then, the local side keeps it
 * walking along world +x.
 */
using UnityEngine;

public class AssistantLeaveState : CreatureState
{

    public AssistantLeaveState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);
        creature.GetObject().layer = PhysicsLayer.JUST_FLOOR;
        creature.BaseMoveSpeed *= 0.75f;
        creature.mLeaveBattleTime = Time.time + 3.0f;
        TutorialManager.GetInstance().ShowIfNeedIn(ETutorialIndex_v37.EGetZombie, 0.3f);
    }

    public override void Update(Creature creature)
    {
        SkinnedMeshRenderer meshRenderer =
            creature.GetObject().GetComponentInChildren<SkinnedMeshRenderer>();
        // If no skinned mesh renderer is found, only the timer can end the state.
        if ((null != meshRenderer && !meshRenderer.isVisible) || creature.mLeaveBattleTime < Time.time)
        {
            Assistant assistant = creature as Assistant;
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust", assistant.GetTransform(), Vector3.zero, assistant.GetTransform().forward, 4);
            GameWorld.GetInstance().RemoveSparePlayer(assistant);
            creature.Deactivate();
        }
        else
        {
            Assistant assistant = creature as Assistant;
            if (assistant.IsLocal())
            {
                // The distant point along +x keeps MoveToward heading one way without ever
                // arriving.
                Vector3 targetPosition = creature.GetPosition() + Vector3.right*99999;
                creature.MoveToward(targetPosition);
            }
        }
    }
}
