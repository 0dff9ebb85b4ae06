/*
 * Casts DevilCurse. Start plays animation 11, spawns the curse effect, disables physics and
 * teleports. Update turns at rate 60, starts the skill when triggered and finishes past 0.8, and
 * End re-enables physics.
 */
using UnityEngine;

public class DevilCurseState : CreatureSkillAttackState {
	public DevilCurseState()
	{
		IsAttackState = true;
		SyncLookPosition = true;
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.PlayAnim(11);
		
		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_deadlycurse", creature.GetTransform(), Vector3.zero, creature.GetTransform().forward, 3f, true, false, 1f, 1f);
		
		creature.ResetAttack(ESkillType.DevilCurse);
		//disable physics and teleport to target
		creature.SetPhysicsEnable(false);
		// SKILL_ATTACK_POSITION teleports to the stored TargetPosition. SKILL_ATTACK teleports to
		// the target only if one exists, and any other act state leaves the creature where it
		// stands.
		if (creature.GetActState() == EActState.SKILL_ATTACK_POSITION)
		{
			creature.TeleportTo(creature.TargetPosition);
		}
		else if (creature.GetActState() == EActState.SKILL_ATTACK
			&& creature.Target != null)
		{
			creature.TeleportTo(creature.Target.GetPosition());
		}
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;

		LookAtTarget(creature, 60);
		if (creature.IsSkillTriggered(ESkillType.DevilCurse))
		{
			DevilCurseSkill skill = creature.GetSkill(ESkillType.DevilCurse) as DevilCurseSkill;
			
			skill.Start(creature);
		}
		
		if (creature.CurrentAnimTime > 0.8f)
		{
			creature.OnSkillStateFinish(this);
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.SetPhysicsEnable(true);
	}
}
