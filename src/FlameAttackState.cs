/*
 * Drives the flame breath. Start plays animation 7, attaches a trace effect to Dragonmouth and
 * resets FlameAttack. Update uses FlameAttackSkill's animation-time points to start the flame,
 * steer during a window and drop a fire-burn patch, and End calls the skill's End.
 */
using UnityEngine;

public class FlameAttackState : CreatureState {
	public FlameAttackState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(7);
		
		GameObject vfxTrace = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_flame_weizhi", creature.Dragonmouth, Vector3.zero, Vector3.zero, 6.5f, true, true, 1f, 1f);
		vfxTrace.transform.localRotation = new Quaternion(0, 0, 0, 0);
		creature.AddVFXObject(vfxTrace);
		creature.ResetAttack(ESkillType.FlameAttack);
	}
	
	override public void Update(Creature creature)
	{
		FlameAttackSkill fas = creature.GetSkill(ESkillType.FlameAttack) as FlameAttackSkill;

		if (creature.IsAnimTriggered(fas.ShowFlameTime))
		{
			fas.Start(creature);
		}
		
		// Turning happens only while CurrentAnimTime lies within AutoTargetTime.x to .y inclusive.
		// With (0.2, 0.6), the creature follows the target through that span and holds its heading
		// after it.
		if (creature.CurrentAnimTime >= fas.AutoTargetTime.x &&
			creature.CurrentAnimTime <= fas.AutoTargetTime.y)
		{
			LookAtTarget(creature, fas.AutoTargetSpeed);
		}

		if (creature.IsAnimTriggered(fas.ShowFireBurnTime))
		{
			FireBurnAttackSkill fireburn = creature.GetSkill(ESkillType.FireBurn) as FireBurnAttackSkill;
			if (fireburn != null)
			{
				// The burn spot lies FireBurnDistance ahead along the creature's forward from its
				// real position. It is skipped when the FireBurn skill is absent or not a
				// FireBurnAttackSkill.
				fireburn.CreateFireBurn(creature,
					creature.GetRealPosition() + creature.GetTransform().TransformDirection(Vector3.forward * fas.FireBurnDistance));
			}
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature,NextState);
		FlameAttackSkill fas = creature.GetSkill(ESkillType.FlameAttack) as FlameAttackSkill;
		fas.End();
	}
};
