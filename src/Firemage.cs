/*
 * Defines the fire-mage enemy. The constructor sets its creature type and animator state names,
 * using blank entries where it has no animation. After base setup, Init builds a ranged normal
 * attack with a fireball effect and sound, adds pillar and shield skills, then has a random
 * special chosen. OnHitTarget plays an impact sound only for the ranged attack.
 */
using UnityEngine;

public class Firemage : Enemy
{
	private RangeAttackSkill mNormalAttackSkill;
	private FirePillarSkill mFirePillarSkill;
	private FireShieldSkill mFireShieldSkill;
	
	public Firemage()
	{
		this.mCreatureType = ECreatureType.FIREMAGE_ENEMY;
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
			"Base.FirePillar",
			" ",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown"
		};
	}
	
	public override void Init()
	{
		base.Init();
		this.mNormalAttackSkill = base.InitNormalSkill(ESkillType.CreatureRangeAttack, Creature.RANGE_ATTACK_STATE) as RangeAttackSkill;
		this.mNormalAttackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
		this.mNormalAttackSkill.Sound = ESoundName.sound_fireball;
		this.mFirePillarSkill = base.InitSkill(ESkillType.FirePillar, Creature.FIRE_PILLAR_STATE) as FirePillarSkill;
		this.mFireShieldSkill = base.InitSkill(ESkillType.FireShield, Creature.FIRE_SHIELD_STATE) as FireShieldSkill;
		this.SetRandomSkill();
	}
	
	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureRangeAttack)
		{
			target.PlaySound(ESoundName.sound_firehit);
		}
	}
}
