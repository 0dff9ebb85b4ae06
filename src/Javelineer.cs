/*
 * Defines the javelin enemy, which picks melee or ranged normal attacks by distance. Init takes
 * the spear collider, also stored as Weapon, builds melee, ranged and shooting-star skills, and
 * sets shooting star as its special. StartNormalAttack picks the attack state, DoAttack sends only
 * melee hits through the spear collider, and GetRangeAttackAnim points at the ranged animation
 * slot.
 */
using UnityEngine;

public class Javelineer : Enemy
{
	private Collider mSpearCollider;
	private NormalAttackSkill mMeleeAttackSkill;
	private RangeAttackSkill mRangeAttackSkill;
	private RangeAttackSkill mShootingStarSkill;
	
	public Javelineer()
	{
		this.mCreatureType = ECreatureType.JAVELINEER_ENEMY;
		this.mAnimNames = new string[]
		{
			"Base.Idle",
			"Base.Move",
			"Base.Attack",
			"Base.BeHit",
			"Base.Stun",
			"Base.Floating",
			"Base.Dead",
			" ",
			" ",
			" ",
			"Base.ShootingStar",
			" ",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown",
			" ",
			" ",
			" ",
			"Base.RangeAttack"
		};
	}
	
	public override void Init()
	{
		base.Init();
		this.mSpearCollider = this.InitWeaponCollider(BoneName.JavelineerSpear, true);
		this.Weapon = this.mSpearCollider.gameObject;
		this.mMeleeAttackSkill = (NormalAttackSkill)base.InitSkill(ESkillType.CreatureMeleeAttack, null);
		this.mRangeAttackSkill = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack, null);
		this.mShootingStarSkill = (RangeAttackSkill)base.InitSkill(ESkillType.ShootingStar, Creature.SHOOTING_STAR_STATE);
		this.SetSkill(this.mShootingStarSkill);
		this.ShouldHideWeapon = true;
	}
	
	public override void DoAttack(ESkillType skill)
	{
		if (skill == ESkillType.CreatureMeleeAttack)
		{
			base.DoAttack(this.mSkillList[skill], this.mSpearCollider);
		}
	}
	
	public override void StartNormalAttack()
	{
		if (this.mTarget != null)
		{
			float param = base.GetParam(EParamName.MELEE_ATTACK_RANGE);
			// Squaring the range lets it be compared with SqrMagnitude without a square root;
			// range 3 gives 9, so a target 2.5 away (6.25) gets melee.
			param *= param;
			if (Vector3.SqrMagnitude(this.GetPosition() - this.mTarget.GetPosition()) < param)
			{
				this.SetState(Creature.MELEE_ATTACK_STATE, true, EActState.NONE);
			}
			else
			{
				this.SetState(Creature.RANGE_ATTACK_STATE, true, EActState.NONE);
			}
		}
		else
		{
			// With no target, it falls back to melee.
			this.SetState(Creature.MELEE_ATTACK_STATE, true, EActState.NONE);
		}
	}
	
	public override int GetRangeAttackAnim()
	{
		// 18 is the index of Base.RangeAttack in mAnimNames.
		return 18;
	}
}
