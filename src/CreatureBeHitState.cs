/*
 * Plays the hit reaction and keeps facing the attacker while the attacker is still playing. Past
 * 0.8 of the animation, and not on the state's first update, it syncs a return to idle.
 */
using UnityEngine;



public class CreatureBeHitState : CreatureState
{
    public CreatureBeHitState()
        : base()
    {
    }
	public override void Start(Creature creature)
	{
        creature.PlayAnim((int)ECreatureAnim.BEHIT);
	}
    public override void Update(Creature creature)
    {
        if (creature.Attacker != null && creature.Attacker.InPlayingState())
        {
            creature.TurnTo(creature.Attacker.GetPosition(), 360, 1);
        }

        if (creature.IsNewState == false)
        {
            float animTime = creature.CurrentAnimTime;

            if (animTime > 0.8f)
            {
                creature.SyncStartIdle();
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        // OnBeHitEnd runs before the shared cleanup in base.End.
        creature.OnBeHitEnd();
        base.End(creature, NextState);
    }
}
