/*
 * Wraps an Enemy's wind-up before a skill, re-casting the field each call so it matches the
 * creature passed in. Update faces the target and advances progress until IsPreSkillReady allows
 * CastRealSkill, and End hands the next state to EndPreSkill.
 */
using UnityEngine;

public class EnemyPreSkillState : CreatureState {
	Enemy enemy;
	public EnemyPreSkillState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(0);
		
		enemy = creature as Enemy;
		enemy.StartPreSkill();
	}
	
	override public void Update(Creature creature)
	{
		enemy = creature as Enemy;
		LookAtTarget(creature, -1);
		
		enemy.ShowSkillProgress();
		enemy.UpdatePreSkill();
		if (enemy.IsPreSkillReady())
		{
			enemy.CastRealSkill();
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature,NextState);
		enemy = creature as Enemy;
		enemy.EndPreSkill(NextState);
	}
}
