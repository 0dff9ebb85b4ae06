/*
 * Plays the dodge animation and returns to idle once it passes 0.9.
 */
using UnityEngine;

public class CreatureDodgeState : CreatureState
{
	public CreatureDodgeState()
	{
	}
	public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.DODGE);
    }
    public override void Update(Creature creature)
    {
        if (creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }
}
