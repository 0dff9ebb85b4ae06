/*
 * On each cast, switches on an assigned collider as the hit detector and switches it off at End.
 * It ignores the duration timer and keeps a rotate speed taken from the skill info.
 */
using UnityEngine;

// BO_MMORPG_BoLightingRay
// 雷电射线
public class LightingRaySkill : StaySkill
{
	public float State1RotateSpeed;
	public GameObject mCollider;

	public LightingRaySkill(): base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		LightingRaySkillInfo lightingRaySkillInfo = info as LightingRaySkillInfo;

		State1RotateSpeed = lightingRaySkillInfo.State1RotateSpeed;
		// The base Update will not end this skill on its timer, so End must be called for the
		// collider to switch off.
		mIgnoreDuration = true;
	}

	public override void Start(GameUnit gameunit)
	{
		base.Start(gameunit);
		mCollider.SetActive(true);
		AddHitDetection(mCollider);
	}

	public override void End()
	{
		base.End();
		mCollider.SetActive(false);
	}
}
