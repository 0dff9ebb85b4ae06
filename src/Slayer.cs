/*
 * Defines the slayer enemy, a sword fighter. Init sets up sword and blast colliders and builds
 * melee, sword-blast and bloody-slash skills. It ties the blast skill to the blast collider's
 * transform. DoAttack maps each skill to the collider that carries its hits. The slayer resists
 * floating from plain hits, heals when bloody slash kills, and moves its skill target toward its
 * foe at a capped speed.
 */
using UnityEngine;

public class Slayer : Enemy
{
	private Collider mSwordCollider;
	private Collider mBlastCollider;
	private NormalAttackSkill mMeleeAttack;
	private SwordBlastSkill mSwordBlast;
	private BloodySlashSkill mBloodySlash;
	private static Vector3 mBlastColliderPosition;
	
	public Slayer()
	{
		this.mCreatureType = ECreatureType.SLAYER_ENEMY;
		this.mAnimNames = new string[]
		{
			"Base.Idle",
			"Base.run",
			"Base.attack",
			"Base.BeHit",
			"Base.Stun",
			"Base.Floating",
			"Base.Dead",
			" ",
			" ",
			" ",
			"Base.SwordBlast",
			"Base.BloodySlash",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown"
		};
	}
	
	public override void Init()
	{
		base.Init();
		this.mSwordCollider = this.InitWeaponCollider(BoneName.SlayerSword, true);
		this.mBlastCollider = this.InitWeaponCollider(BoneName.SlayerBlastCollider, false);
		// The static is filled from the first instance whose blast collider sits at least about
		// 0.32 units from its parent origin (sqrMagnitude 0.1 or more); after that, later
		// instances keep it.
		if (Slayer.mBlastColliderPosition.sqrMagnitude < 0.1f)
		{
			Slayer.mBlastColliderPosition = this.mBlastCollider.transform.localPosition;
		}
		this.mMeleeAttack = (base.InitNormalSkill(ESkillType.CreatureMeleeAttack, Creature.MELEE_ATTACK_STATE) as NormalAttackSkill);
		this.mSwordBlast = (base.InitSkill(ESkillType.SwordBlast, Creature.SWORD_BLAST_STATE) as SwordBlastSkill);
		this.mSwordBlast.ColliderTransform = this.mBlastCollider.transform;
		this.mSwordBlast.ColliderLocalPosition = this.mBlastCollider.transform.localPosition;
		this.mBloodySlash = (base.InitSkill(ESkillType.BloodySlash, Creature.BLOODY_SLASH_STATE) as BloodySlashSkill);
		this.SetRandomSkill();
		this.mIsHitOnNormalCritical = false;
		this.mIsHitOnHelpAttack = false;
		// This speed caps how far TargetPosition moves each frame in UpdatePreSkill.
		this.mMarkMoveSpeed = CreatureParameter.GetInstance().SlayerEnemySkill.MarkMoveSpeed;
	}
	
	public override void DoAttack(ESkillType skill)
	{
		if (skill == ESkillType.CreatureMeleeAttack)
		{
			base.DoAttack(this.mMeleeAttack, this.mSwordCollider);
		}
		else if (skill == ESkillType.SwordBlast)
		{
			base.DoAttack(this.mSwordBlast, this.mBlastCollider);
		}
		else if (skill == ESkillType.BloodySlash)
		{
			base.DoAttack(this.mBloodySlash, this.mSwordCollider);
		}
	}
	
	public override bool CanChangeToFloatingState(DamageProperty dp)
	{
		// Floating needs the base rule and, in addition, either a skill hit or an enabled chain
		// manager.
		return base.CanChangeToFloatingState(dp) && (dp.IsSkill() || ChainManager.GetInstance().IsEnable);
	}
	
	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack || skillType == ESkillType.SwordBlast)
		{
			target.PlaySound(ESoundName.sound_hit_blade);
		}
	}
	
	public override void OnKilledTarget(GameUnit target, ESkillType skillType)
	{
		if (skillType == ESkillType.BloodySlash)
		{
			// Heals MaxHp times SelfHeal, so 1000 max HP with 0.2 restores 200.
			this.OnHeal(this, this.MaxHp * this.mBloodySlash.SelfHeal, null);
		}
	}
	
	public override void UpdatePreSkill()
	{
		base.UpdatePreSkill();
		if (this.Target != null)
		{
			// MoveTowards moves at most speed times deltaTime per frame without overshooting;
			// speed 4 at 0.02 s moves 0.08 units.
			this.TargetPosition = Vector3.MoveTowards(this.TargetPosition, this.Target.GetPosition(), this.mMarkMoveSpeed * Time.deltaTime);
		}
	}
}
