/*
 * Takes off. It plays animation 8, records the starting height that the fly states later read as
 * RiseStartHeight, and climbs at RiseSpeed until RiseHeight above it.
 */
using UnityEngine;

public class RiseState : CreatureState {
	public RiseState()
	{

	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(8);
		creature.RiseStartHeight = creature.GetPosition().y;
	}
	
	override public void Update(Creature creature)
	{
		if (creature.GetPosition().y-creature.RiseStartHeight < creature.RiseHeight)
		{
			creature.GetTransform().Translate(Vector3.up*Time.deltaTime*creature.RiseSpeed);
		}
	}
}
