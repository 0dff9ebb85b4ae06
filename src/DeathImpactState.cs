/*
 * Plays animation 10 while turning toward the target at rate 60. It starts the DeathImpactSkill
 * whenever IsSkillTriggered reports it, and finishes through OnSkillStateFinish once
 * CurrentAnimTime passes 0.8.
 */
using UnityEngine;

public class DeathImpactState : CreatureSkillAttackState {
	public DeathImpactState()
	{
		IsAttackState = true;
		SyncLookPosition = true;
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.PlayAnim(10);
		creature.ResetAttack(ESkillType.DeathImpact);
	}
	
	override public void Update(Creature creature)
	{
		LookAtTarget(creature, 60);
		
		
		
		//Start skill
		if (creature.IsSkillTriggered(ESkillType.DeathImpact))
		{
			DeathImpactSkill skill = creature.GetSkill(ESkillType.DeathImpact) as DeathImpactSkill;
			
			skill.Start(creature);
		}
		
		//end state
		if (creature.CurrentAnimTime > 0.8f)
		{
			creature.OnSkillStateFinish(this);
		}
	}
}
