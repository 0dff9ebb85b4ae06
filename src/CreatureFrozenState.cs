/*
 * Stops the animation while frozen. After FrozenTime seconds from entry it passes into the hit
 * reaction, and End sets the animation speed back to 1.
 */
using UnityEngine;

public class CreatureFrozenState : CreatureState
{
    public CreatureFrozenState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.SetAnimationSpeed(0);
    }
    public override void Update(Creature creature)
    {
        if (creature.IsNewState == false && Time.time - creature.StateStartTime > creature.FrozenTime)
        {
            creature.StartBeHit();
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.SetAnimationSpeed(1);
    }
}
