/*
 * Keeps a downed creature lying, with the stun animation and unhittable, for the configured lying
 * time from entry, then starts getting up. End makes it hittable again.
 */
using UnityEngine;

public class CreatureLyingState : CreatureState
{
    public CreatureLyingState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.STUN);
        creature.isCanBeHit = false;
    }
    public override void Update(Creature creature)
    {
        if (Time.time - creature.StateStartTime > GameWorld.GetInstance().CreatureParam.FightFloating.LyingTime)
        {
            creature.StartGetUp();
        }

    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.isCanBeHit = true;
    }
}
