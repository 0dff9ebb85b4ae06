/*
 * Defines the small dark elemental, whose spike skill spans three states and is aimed by a ground
 * mark. At the start of the pre-skill it places a target effect at the foe, sized to the spike's
 * collision radius. During pre-skill and the first spike state, the mark chases the foe at
 * MarkMoveSpeed, and TargetPosition is copied from the mark, not from the foe.
 */
using UnityEngine;

public class SmallElementDark : Enemy
{
	private SpikeSkill mSpikeSkill;
	private SmallEleDarkEnemyInfo mInfo;
	
	public SmallElementDark()
	{
		this.mCreatureType = ECreatureType.SMALL_ELEMENT_DARK;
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
			"Base.Power1",
			"Base.Power2",
			"Base.Power3"
		};
	}
	
	public override void Init()
	{
		this.IsNewState = true;
		base.Init();
		this.mRightCollider = this.InitWeaponCollider(BoneName.SmallElementFist, true);
		base.InitNormalSkill(ESkillType.CreatureMeleeAttack, Creature.MELEE_ATTACK_STATE);
		this.mSpikeSkill = base.InitSkill(ESkillType.Spike, Creature.SPIKE_STATE1) as SpikeSkill;
		this.SetSkill(this.mSpikeSkill);
		base.AddSkillState(Creature.SPIKE_STATE2);
		base.AddSkillState(Creature.SPIKE_STATE3);
		ConditionStateManager.GetInstance().InitConditionState(this);
		this.mInfo = CreatureParameter.GetInstance().SmallEleDark;
	}
	
	public override void DoAttack(ESkillType skill)
	{
		if (skill == ESkillType.CreatureMeleeAttack)
		{
			base.DoAttack(this.GetSkill(skill), this.mRightCollider);
		}
	}
	
	public override void StartPreSkill()
	{
		base.StartPreSkill();
		if (this.Target != null)
		{
			this.TargetPosition = this.Target.GetPosition();
			this.Mark = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Target_01", this.TargetPosition, Vector3.right, 3f, false, true);
			this.Mark.transform.position = this.TargetPosition;
			// Only x and z scale, by 0.125 times the radius: radius 8 gives 1 and radius 4 gives
			// 0.5.
			this.Mark.transform.localScale = new Vector3(0.125f * this.mSpikeSkill.CollisionRadius, 1f, 0.125f * this.mSpikeSkill.CollisionRadius);
		}
	}
	
	public override void UpdatePreSkill()
	{
		base.UpdatePreSkill();
		if (this.Target != null && this.Mark != null)
		{
		    var targetPosition = Target.GetPosition();
			// The mark moves at most Time.deltaTime times MarkMoveSpeed per frame, so it can trail
			// a fast target.
			this.Mark.transform.position = Vector3.MoveTowards(this.Mark.transform.position, targetPosition, Time.deltaTime * this.mSpikeSkill.MarkMoveSpeed);
			this.TargetPosition = this.Mark.transform.position;
		}
	}
	
	public override void EndPreSkill(CreatureState NextState)
	{
		base.EndPreSkill(NextState);
		// The mark is deleted here only on death; other next states keep it, so Update can go on
		// moving it during SPIKE_STATE1.
		if (NextState == Creature.DEAD_STATE && this.Mark != null)
		{
			VFXManager.GetInstance().DeleteObject(this.Mark);
		}
	}
	
	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack || skillType == ESkillType.Spike)
		{
			target.PlaySound(ESoundName.sound_hit_blunt);
		}
	}
	
	public override void Update()
	{
		base.Update();
		// This continues the pre-skill chase into the first spike state.
		if (this.mState == Creature.SPIKE_STATE1 && this.Target != null && this.Mark != null)
		{
			this.Mark.transform.position = Vector3.MoveTowards(this.Mark.transform.position, this.Target.GetPosition(), Time.deltaTime * this.mSpikeSkill.MarkMoveSpeed);
			this.TargetPosition = this.Mark.transform.position;
		}
	}
}
