/*
 * Holds a skill animation in place while facing the target. It starts the mSkillType skill
 * whenever IsSkillTriggered reports it, and hands control back through OnSkillStateFinish once
 * CurrentAnimTime passes 0.8.
 */
using UnityEngine;

public class CreatureStaySkillState : CreatureSkillAttackState {
	public CreatureStaySkillState()
	{
		IsAttackState = true;
		SyncLookPosition = true;
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.PlayAnim((int)mAnim);
		creature.ResetAttack(mSkillType);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);
		
		if (creature.IsSkillTriggered(mSkillType))
		{
			ICharacterSkill skill = creature.GetSkill(mSkillType);
			skill.Start(creature);
		}
		
		if (creature.CurrentAnimTime > 0.8f)
		{
			creature.OnSkillStateFinish(this);
		}
		
	}
	
	
	
};
