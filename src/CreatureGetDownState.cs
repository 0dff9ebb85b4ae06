/*
 * Plays the fall-to-ground animation with the fall sound and keeps the creature unhittable until
 * End. It moves on to lying once past 0.9 of the animation.
 */
using UnityEngine;

public class CreatureGetDownState : CreatureState
{
    public CreatureGetDownState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.GETDOWN);
        creature.isCanBeHit = false;

        creature.PlaySound(ESoundName.sound_fall);

    }
    public override void Update(Creature creature)
    {
        if (creature.CurrentAnimTime > 0.9)
        {
            creature.StartLying();
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.isCanBeHit = true;
    }
}
