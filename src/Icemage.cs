/// <summary>
/// Defines the ice-mage enemy. The constructor sets its type and animator state names. Init builds
/// a ranged normal attack with a fireball effect and an ice-spike skill. It then sets ice spike as
/// the creature's fixed special instead of picking one at random.
/// </summary>
public class Icemage : Enemy
{
	private RangeAttackSkill mNormalAttackSkill;
	private RangeAttackSkill mIceSpikeSkill;
	
	public Icemage()
	{
		this.mCreatureType = ECreatureType.ICEMAGE_ENEMY;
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
			"Base.IceSpike",
			" ",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown"
		};
	}
	
	public override void Init()
	{
		base.Init();
		this.mNormalAttackSkill = (RangeAttackSkill)base.InitSkill(ESkillType.CreatureRangeAttack, null);
		this.mNormalAttackSkill.VFXName = "ZB_effect/vfx_FireMage_FireBall";
		this.mIceSpikeSkill = (RangeAttackSkill)base.InitSkill(ESkillType.IceSpike, Creature.ICE_SPIKE_STATE);
		this.SetSkill(this.mIceSpikeSkill);
	}
}
