/*
 * Hovers in idle with animation 10 and turns toward any target. It keeps climbing at RiseSpeed
 * until the creature is RiseHeight above RiseStartHeight.
 */
using UnityEngine;

public class FlyIdleState :	CreatureState {
	public FlyIdleState()
	{
		
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(10);
		creature.BeginIdle();
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.GetTarget(false);
		if (target != null)
		{
			creature.TurnTo(target.GetPosition(),360, 1);
		}
		
		if (creature.GetPosition().y-creature.RiseStartHeight < creature.RiseHeight)
		{
			creature.GetTransform().Translate(Vector3.up*Time.deltaTime*creature.RiseSpeed);
		}
		

	}
}
