/*
 * Recovers after the throw. It plays animation 20, turns toward the target at rate 360, and
 * finishes past 0.9 once IsNewState is clear.
 */
using UnityEngine;

public class ThrowAttack3State : CreatureState {
	public ThrowAttack3State()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(20);
	}
	
	override public void Update(Creature creature)
	{
		LookAtTarget(creature, 360);
		
		if (!creature.IsNewState  && creature.CurrentAnimTime > 0.9)
		{
			creature.OnSkillStateFinish(this);
		}
	}
}
