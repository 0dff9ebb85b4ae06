/*
 * This idle state follows spawning and first picks a random target. Each frame it faces the
 * current target and chooses an attack skill, and if no attack can start it begins chasing once
 * the target is inside DETECT_RANGE.
 */
using UnityEngine;

public class EnemyBornIdleState : CreatureState {
	public EnemyBornIdleState()
	{
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(0);
		creature.ChooseRandomTarget();
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.GetTarget(true);
		if (target != null)
		{
			LookAtTarget(creature, 360);
			
			float distanceToTarget = Vector3.Distance(creature.GetTransform().position, target.GetPosition());
			
			creature.ChooseAttackSkill();
			if (!creature.TryStartAttack())
			{
				if (distanceToTarget< creature.GetParam(EParamName.DETECT_RANGE))
				{
					creature.StartCatch();
				}
			}
		}
	}
}
