/*
 * Defines the small air elemental. Its fist collider carries melee hits and a second collider
 * carries the rush, a skill spread over three states. Init registers the first rush state with the
 * skill and adds the other two as skill states. Update moves from the second state to the third
 * once the rush duration has passed. Condition states and parameters are set up last.
 */
using UnityEngine;

public class SmallElementAir : Enemy
{
	private RushSkill mRushSkill;
	private SmallEleAirEnemyInfo mInfo;
	
	public SmallElementAir()
	{
		this.mCreatureType = ECreatureType.SMALL_ELEMENT_AIR;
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
			" ",
			" ",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown",
			" ",
			" ",
			" ",
			" ",
			" ",
			" ",
			"Base.Power1",
			"Base.Power2",
			"Base.Power3"
		};
	}
	
	public override void Init()
	{
		// Set before base.Init, so anything base.Init reads from it already sees true.
		this.IsNewState = true;
		base.Init();
		this.mRightCollider = this.InitWeaponCollider(BoneName.SmallElementFist, true);
		this.mLeftCollider = this.InitWeaponCollider(BoneName.SmallElementAirRushCollider, true);
		base.InitNormalSkill(ESkillType.CreatureMeleeAttack, Creature.MELEE_ATTACK_STATE);
		this.mRushSkill = base.InitSkill(ESkillType.RushAttack, Creature.RUSH_ATTACK1_STATE) as RushSkill;
		this.mRushSkill.VFXName = "ZB_effect/vfx_smallele_cyclone";
		this.mRushSkill.Sound = ESoundName.sound_cyclone;
		this.mRushSkill.SoundVolume = 0.7f;
		this.SetSkill(this.mRushSkill);
		base.AddSkillState(Creature.RUSH_ATTACK2_STATE);
		base.AddSkillState(Creature.RUSH_ATTACK3_STATE);
		ConditionStateManager.GetInstance().InitConditionState(this);
		this.mInfo = CreatureParameter.GetInstance().SmallEleAir;
	}
	
	public override void DoAttack(ESkillType skill)
	{
		if (skill == ESkillType.CreatureMeleeAttack)
		{
			base.DoAttack(this.GetSkill(skill), this.mRightCollider);
		}
		else if (skill == ESkillType.RushAttack)
		{
			base.DoAttack(this.GetSkill(skill), this.mLeftCollider);
		}
	}
	
	public override void Update()
	{
		base.Update();
		// With a rush Duration of 1.5, the second state ends on the first frame more than 1.5 s
		// after it began.
		if (this.mState == Creature.RUSH_ATTACK2_STATE && Time.time - this.StateStartTime > this.mRushSkill.Duration)
		{
			this.SetState(Creature.RUSH_ATTACK3_STATE, true, EActState.NONE);
		}
	}

	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack || skillType == ESkillType.RushAttack)
		{
			target.PlaySound(ESoundName.sound_hit_blunt);
		}
	}
}
