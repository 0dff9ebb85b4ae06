/*
 * Winds up the sword throw. It plays animation 18 with charge and blade effects on the sword root,
 * turns toward the target at ThrowAttackSkill.AutoTargetSpeed, and moves to
 * THROW_WEAPON_ATTACK2_STATE once CurrentAnimTime reaches 1.
 */
using UnityEngine;

public class ThrowAttack1State : CreatureState {
	public ThrowAttack1State()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(18);
		GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Charge02", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 3f, true, false, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Knife_001", creature.GetTransform().FindChild(BoneName.KnightSwordRoot), Vector3.zero, creature.GetTransform().FindChild(BoneName.KnightSwordRoot).forward, 3f, true, false, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		creature.PlaySound(ESoundName.sound_preskill);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		// Without a target the creature keeps its heading, but the switch below still runs.
		if (target != null)
		{
			ThrowAttackSkill t1 = creature.GetSkill(ESkillType.ThrowAttack) as ThrowAttackSkill;
			LookAtTarget(creature, t1.AutoTargetSpeed);
		}
		
		if (creature.CurrentAnimTime >= 1)
		{
			creature.SetState(Knight.THROW_WEAPON_ATTACK2_STATE, true, EActState.NONE);
		}
	}
}
