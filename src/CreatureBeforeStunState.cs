/*
 * Plays the wind-up to a stun and moves into the stun state once it is past 0.9 of the animation
 * and no longer a new state.
 */
using UnityEngine;

public class CreatureBeforeStunState: CreatureState
{
    public CreatureBeforeStunState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.BEFORE_STUN);
    }
    public override void Update(Creature creature)
    {
        if (creature.IsNewState == false && creature.CurrentAnimTime > 0.9)
        {
            creature.SetState(Creature.STUN_STATE, true);
        }
    }
}
