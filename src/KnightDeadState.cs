/*
 * Handles a Knight's death. It enables parts, disables the ray, plays GETDOWN with a split effect,
 * and adds GHOST_KILLER score in single-player for the KNIGHT type; past 0.9, the creature is
 * deactivated.
 */
using UnityEngine;

public class KnightDeadState : CreatureState {
	public KnightDeadState()
	{
	}
	
	override public void Start(Creature creature)
	{
		Knight knight = (Knight)creature;
		knight.SetPartsEnable(true);
		knight.SetRayEnable(false);
		knight.PlayPartsAnim(ECreatureAnim.GETDOWN);
		

		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Split02", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 5f, false, false, 1f, 1f);

		if (!GameApp.GetInstance().GetGameMode().IsMultiPlayer() &&
			creature.mCreatureType == ECreatureType.KNIGHT)
		{
			Achievement.GetInstance().AddAchievementScore(EAchievermentType.GHOST_KILLER,true);
		}
	}
	
	override public void Update(Creature creature)
	{
		if (creature.CurrentAnimTime > 0.9)
		{
			creature.Deactivate();
		}
	}
}
