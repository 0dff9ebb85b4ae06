/*
 * Knocks a Knight down. It enables parts, disables the ray, plays GETDOWN with an effect, turns
 * off hits and physics, moves to lying past 0.9, and restores physics in End. isCanBeHit stays
 * false until KnightGetUpState.End.
 */
using UnityEngine;

public class KnightGetDownState : CreatureState {
	public KnightGetDownState()
	{
	}
	
	override public void Start(Creature creature)
	{
		Knight knight = (Knight)creature;
		knight.SetPartsEnable(true);
		knight.SetRayEnable(false);
		knight.PlayPartsAnim(ECreatureAnim.GETDOWN);
		creature.isCanBeHit = false;

		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Split02", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 5f, false, false, 1f, 1f);
		
		creature.SetPhysicsEnable(false);
	}
	
	override public void Update(Creature creature)
	{
		if (creature.CurrentAnimTime > 0.9)
		{
			creature.StartLying();
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.SetPhysicsEnable(true);
	}

}
