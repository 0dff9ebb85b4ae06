/*
 * Plays the after-stun animation and returns to idle once CurrentAnimTime passes 0.9.
 */
using UnityEngine;

public class CreatureAfterStunState: CreatureState
{
    public CreatureAfterStunState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.AFTER_STUN);
    }
    public override void Update(Creature creature)
    {
        if (creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }
}
