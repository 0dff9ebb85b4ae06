/*
 * Keeps the player lying and unhittable until LyingTime passes, then starts getting up.
 */
using UnityEngine;
public class PlayerLyingState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Lying);
		
		// Reuses the floating timer field as the lying start timestamp.
		player.FloatingTime = Time.time;
		
		player.isCanBeHit = false;
	} 

	public override void Update(Player player)
	{ 
		if (Time.time - player.FloatingTime > GameWorld.GetInstance().CreatureParam.FightFloating.LyingTime)
		{
			player.StartGetUp();
		}
	}

	public override void End(Player player, PlayerState nextState)
	{
		base.End(player, nextState);
		player.isCanBeHit = true;
	}
}
