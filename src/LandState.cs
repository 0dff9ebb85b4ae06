/*
 * Lands the creature. It plays animation 9, moves down at LandSpeed each frame and turns toward
 * any target, and it never leaves the state on its own.
 */
using UnityEngine;

public class LandState : CreatureState {
	public LandState()
	{
		
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(9);
	}
	
	override public void Update(Creature creature)
	{
		creature.Move(Vector3.down*Time.deltaTime*creature.LandSpeed);
		if (creature.Target != null)
		{
			creature.TurnTo(creature.Target.GetPosition(),120, Time.time - creature.StateStartTime);
		}
	}
	
}
