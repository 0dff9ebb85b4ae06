/*
 * Flies in pursuit of the target. Start swaps BaseMoveSpeed to BaseFlySpeed, Update climbs to
 * RiseHeight above RiseStartHeight and moves horizontally toward the target, and End restores
 * BaseMoveSpeed from MOVE_SPEED.
 */
using UnityEngine;

public class FlyMoveState : CreatureState {
	public FlyMoveState()
	{
		
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(11);
		creature.BaseMoveSpeed = creature.BaseFlySpeed;
	}
	
	override public void Update(Creature creature)
	{
		
		if (creature.GetPosition().y-creature.RiseStartHeight < creature.RiseHeight)
		{
			creature.GetTransform().Translate(Vector3.up*Time.deltaTime*creature.RiseSpeed);
		}
		
		if (creature.Target != null)
		{
			creature.MoveTowardHorizontal(creature.Target.GetPosition());
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature,NextState);
		creature.BaseMoveSpeed = creature.GetParam(EParamName.MOVE_SPEED);
	}

}
