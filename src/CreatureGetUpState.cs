/*
 * Plays the stand-up animation while the creature is unhittable and syncs a return to idle past
 * 0.9 of it. End makes the creature hittable again.
 */
using UnityEngine;

public class CreatureGetUpState : CreatureState
{
    public CreatureGetUpState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.GETUP);
        creature.isCanBeHit = false;      
        
    }
    public override void Update(Creature creature)
    {
        if (creature.IsNewState == false && creature.CurrentAnimTime > 0.9)
        {
            creature.SyncStartIdle();
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.isCanBeHit = true;
    }
}
