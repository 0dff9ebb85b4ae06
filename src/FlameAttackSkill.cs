// BO_MMORPG_BoFlameAttack
// 烧伤攻击
public class FlameAttackSkill : StaySkill
{
	public float ShowFlameTime;
	public float ShowFireBurnTime;
	public float FireBurnDistance;
	public UnityEngine.GameObject FlameVFX;
	/// <summary>
	/// Collider must be assigned before Start and End are called, because both use it directly.
	/// </summary>
	public UnityEngine.GameObject Collider;

	public FlameAttackSkill(): base()
	{

	}

	public override void Init (CreatureSkillInfo info)
	{
		base.Init (info);
		FlameAttackSkillInfo fireSkillInfo = info as FlameAttackSkillInfo;

		ShowFlameTime = fireSkillInfo.ShowFlameTime;
		ShowFireBurnTime = fireSkillInfo.ShowFireBurnTime;
		FireBurnDistance = fireSkillInfo.FireBurnDistance;
		// With the duration ignored, the base Update never ends this skill on its timer. It stays
		// active until End is called.
		mIgnoreDuration = true;
	}

	public override void Start(GameUnit gameunit)
	{
		base.Start(gameunit);
		// On each cast the collider is switched on and registered as a hit detector, and End
		// switches it off again.
		Collider.SetActive(true);
		AddHitDetection(Collider);
	}

	public override void End()
	{
		base.End();
		Collider.SetActive(false);
	}
}
