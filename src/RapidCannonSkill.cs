/*
 * When cast, shows a lock-on HUD mark over the caster's target. It projects a point 2 units above
 * the target to the screen and converts that into HUD-local coordinates. The loop count, explosion
 * radius and mark speed come from the skill info, and the loop count grows per level.
 */
using UnityEngine;

// BO_MMORPG_BoPersuingMissile
// 追踪导弹
public class RapidCannonSkill : ICharacterSkill
{
	public int AnimationLoopTimes;
	public float ExplosionRadius;

	public float MarkMoveSpeed;

	public GameObject Mark;
	public Vector3 MarkPosition;

	public RapidCannonSkill(): base()
	{
	}

	public override void Init (CreatureSkillInfo info)
	{
		base.Init (info);
		RapidCannonSkillInfo rapidCannonSkillInfo = (RapidCannonSkillInfo)info;

		AnimationLoopTimes = rapidCannonSkillInfo.AnimationLoopTimes;
		ExplosionRadius = rapidCannonSkillInfo.ExplosionRadius;
		MarkMoveSpeed = rapidCannonSkillInfo.MarkMoveSpeed;
	}

	public override void Upgrade (CreatureSkillInfo info, int level)
	{
		base.Upgrade (info, level);

		if(--level > 0)
		{
			// For example, level 3 with an AnimationLoopTimes parameter of 2 adds four loops.
			AnimationLoopTimes += Mathf.RoundToInt(info.GetFloatParam("AnimationLoopTimes") * level);
		}
	}

	public override void Start(GameUnit unit)
	{
		base.Start(unit);

		// Only enemies and assistants allocate a mark, each from its own HUD template. Any other
		// unit type leaves Mark unchanged.
		if (unit.GameUnitType == EGameUnitType.ENEMY) {	
			Mark = ObjectPool.sGetInstance ().HUDAllocate (InGameHUD.GetInstance ().LockTarget);
		} else if(unit.GameUnitType == EGameUnitType.ASSISTANT){
			Mark = ObjectPool.sGetInstance ().HUDAllocate (InGameHUD.GetInstance ().AssitantLockTarget);
		}
		Mark.SetActive(true);

		// The mark is placed 2 units above the target.
		MarkPosition = unit.Target.GetPosition()+ new Vector3(0, 2, 0);

		Vector3 ScreenPos = TopviewCamera.GetInstance().GetScreenPos(MarkPosition);
		// Shifting by half the HUD size moves the origin to the screen center, and the ratio then
		// scales into HUD units. For example, a point at the exact screen center ends up at 0,0.
		ScreenPos.x -= HUDManager.HalfWidth;
		ScreenPos.y -= HUDManager.HalfHeight;
		ScreenPos *= HUDManager.Ratio;

        Mark.transform.localPosition = ScreenPos;
    }
}
