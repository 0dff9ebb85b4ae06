/*
 * Defines the rifleman enemy. Init registers the field's rifle attack as its ranged normal skill,
 * with hit-state changes turned off, adds rapid-cannon and cluster-grenade skills, and picks one
 * at random. The range-attack callback spawns a muzzle effect and plays a shot sound.
 */
using UnityEngine;

public class Rifleman : Enemy
{
	private RifleAttackSkill mRifleAttackSkill = new RifleAttackSkill();
	
	public Rifleman()
	{
		this.mCreatureType = ECreatureType.RIFLEMAN_ENENMY;
		this.mAnimNames = new string[]
		{
			"Base.Idle",
			"Base.Run",
			"Base.Attack",
			"Base.BeHit",
			"Base.Stun",
			"Base.Floating",
			"Base.Dead",
			" ",
			" ",
			" ",
			"Base.RapidShoot",
			"Base.ClusterGrenade",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown"
		};
	}
	
	public override void Init()
	{
		base.Init();
		// The field instance is passed in, so the object set up here is the same one used below
		// and checked in OnHitWithoutChangeState.
		base.InitSkill(ESkillType.CreatureRangeAttack, this.mRifleAttackSkill, null);
		this.mRifleAttackSkill.CanCauseHitState = false;
		this.SetNormalSkill(this.mRifleAttackSkill, Creature.RIFLE_ATTACK_STATE);
		base.InitSkill(ESkillType.RapidCannon, Creature.RAPID_CANNON_STATE);
		base.InitSkill(ESkillType.ClusterGrenade, Creature.CLUSTER_GRENADE_STATE);
		this.SetRandomSkill();
	}
	
	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureRangeAttack || skillType == ESkillType.RapidShoot)
		{
			target.PlaySound(ESoundName.sound_hit_sharp);
		}
		else if (skillType == ESkillType.RapidCannon)
		{
			target.PlaySound(ESoundName.sound_rifle_blow);
		}
	}

	public override void OnRiflemanRangeAttackState()
	{
		// TransformDirection rotates the offset (0.4 right, 4 up, 2 forward) by the rifleman's
		// rotation without adding its position.
		Vector3 localPos = this.GetTransform().TransformDirection(new Vector3(0.4f, 4f, 2f));
		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_rifleman_fire", this.GetTransform(), localPos, this.GetTransform().forward, 3f, true, false, 1f, 1f);
		this.PlaySound(ESoundName.sound_rifle_attack);
	}

	public override void OnHitWithoutChangeState(DamageProperty dp)
	{
		// During the rifle attack with IsStartPause set, the hit is ignored entirely and the base
		// handling is skipped.
		if (this.mState == Creature.RIFLE_ATTACK_STATE && this.mRifleAttackSkill.IsStartPause)
		{
			return;
		}
		base.OnHitWithoutChangeState(dp);
	}
}
