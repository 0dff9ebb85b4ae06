/*
 * Flies the thrown weapon. Start detaches the ThrowWeapon, plays its animation with trailing
 * effects and a looping sound. Update moves it and checks hits against its collider each frame,
 * and End reattaches it and stops the sound.
 */
using UnityEngine;

public class ThrowAttack2State : CreatureState {
	public ThrowAttack2State()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(19);
		creature.ResetAttack(ESkillType.ThrowAttack);
		ThrowWeaponClass weapon = creature.ThrowWeapon;
		if (weapon != null)
		{
			weapon.Detach();
			weapon.PlayAnim();
		}
		else
		{
			Debug.Log("No weapon to throw");
		}
		
		GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_FlyDagger", weapon.WeaponContainer.transform, Vector3.zero, weapon.WeaponContainer.transform.forward, 99f, true, true, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Knife_002", weapon.WeaponContainer.transform.FindChild("daodao/9"), Vector3.zero, weapon.WeaponContainer.transform.FindChild("daodao/9").forward, 99f, true, false, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		creature.PlaySoundLoop(ESoundName.sound_knight_throwattack, -1, 1);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		
		ThrowAttackSkill skill = creature.GetSkill(ESkillType.ThrowAttack) as ThrowAttackSkill;
		ThrowWeaponClass weapon = creature.ThrowWeapon;
		
		// Until MoveTime the weapon flies along the creature's current forward; after that it
		// heads back toward WeaponPoint at the same Speed.
		if (Time.time - creature.StateStartTime > skill.MoveTime)
		{
			Vector3 moveDirection = weapon.WeaponPoint.transform.position - weapon.GetPosition();
			// The state ends when the weapon is within about 0.63 units (squared distance under
			// 0.4) or after twice MoveTime. With MoveTime 1.5 the return stops at 3 s, and End
			// reattaches the weapon.
			if (moveDirection.sqrMagnitude < 0.4
				|| Time.time - creature.StateStartTime > skill.MoveTime * 2)
			{
				creature.SetState(Knight.THROW_WEAPON_ATTACK3_STATE, true, EActState.NONE);
			}
			else
			{
				weapon.Move(moveDirection.normalized
					* skill.Speed * Time.deltaTime);
			}
		}
		else
		{
			weapon.Move(creature.GetTransform().forward * skill.Speed * Time.deltaTime);	
		}
		
		creature.DoAttack(skill, weapon.GetCollider());
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.ThrowWeapon.Reattach();
		creature.StopSound(ESoundName.sound_knight_throwattack);
	}
	
	
}
