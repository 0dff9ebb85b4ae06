/*
 * Keeps a Knight lying with physics off for FightFloating.LyingTime, then calls StartGetUp. With
 * LyingTime 3 entered at 20.0, get-up begins the first frame after 23.0.
 */
using UnityEngine;

public class KnightLyingState : CreatureState {
	public KnightLyingState()
	{
	}
	
	override public void Start(Creature creature)
	{
		Knight knight = (Knight)creature;
		knight.PlayPartsAnim(ECreatureAnim.LYING);
		creature.SetPhysicsEnable(false);
	}
	
	override public void Update(Creature creature)
	{
		if (Time.time - creature.StateStartTime > GameWorld.GetInstance().CreatureParam.FightFloating.LyingTime)
		{
			creature.StartGetUp();
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.SetPhysicsEnable(true);
	}

}
