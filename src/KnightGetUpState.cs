/*
 * Gets a Knight back up. It plays GETUP with an effect and goes idle past 0.9 of the animation.
 * End makes the Knight hittable again and switches parts off and the ray on, reversing
 * KnightGetDownState.
 */
using UnityEngine;

public class KnightGetUpState : CreatureState {
	public KnightGetUpState()
	{
	}
	
	override public void Start(Creature creature)
	{
		Knight knight = (Knight)creature;
		knight.PlayPartsAnim(ECreatureAnim.GETUP);

		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Split01", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 5f, false, false, 1f, 1f);
	}
	
	override public void Update(Creature creature)
	{
		if (!creature.IsNewState && creature.CurrentAnimTime > 0.9)
		{
			
			creature.StartIdle();
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.isCanBeHit = true;
		
		Knight knight = (Knight)creature;
		knight.SetPartsEnable(false);
		knight.SetRayEnable(true);
	}
}
