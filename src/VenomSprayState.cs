/*
 * Sprays venom. Start resets VenomSpray, plays animation 10, starts the skill, faces the target
 * once and spawns the spray effect. Update calls the skill's Do every frame without turning, and
 * finishes past 0.98.
 */
using UnityEngine;

public class VenomSprayState : CreatureSkillAttackState {
	public VenomSprayState()
	{
		
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.ResetAttack(ESkillType.VenomSpray);
		creature.PlayAnim(10);
		creature.GetSkill(ESkillType.VenomSpray).Start(creature);
		LookAtTarget(creature, -1);
		
		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_poisonsac_venomspray", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 5f, false, false, 1f, 1f);
		
		
	}
	
	override public void Update(Creature creature)
	{
		VenomSpraySkill skill = creature.GetSkill(ESkillType.VenomSpray) as VenomSpraySkill;
		
		skill.Do(creature);
		
		if (creature.CurrentAnimTime > 0.98f)
		{
			creature.OnSkillStateFinish(this);
			return;
		}
	}
}
