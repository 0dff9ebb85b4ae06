/*
 * Teleport state that plays TELEPORT. At animation time 0.2 it spawns a departure effect 12 units
 * above the creature. At 0.5 it moves the creature to TargetPosition and spawns an arrival effect
 * at its origin.
 */
using UnityEngine;

public class TeleportState : CreatureState
{
    public TeleportState()
    {

    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.TELEPORT);
    }

    public override void Update(Creature creature)
    {
        if (creature.IsAnimTriggered(0.2f))
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_arcmage_move", creature.GetTransform(), Vector3.up*12, creature.GetTransform().forward,
                                                  2f, false, false);
        }

        if (creature.IsAnimTriggered(0.5f))
        {
            // TargetPosition must already be set when this point is reached; the move is a direct
            // transform write.
            creature.GetTransform().position = creature.TargetPosition;
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_arcmage_move", creature.GetTransform(), Vector3.zero*12, creature.GetTransform().forward,
                                                  2f, false, false);
        }
    }
}
