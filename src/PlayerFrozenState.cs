/*
 * Freezes the animation at speed zero, returns to idle after FrozenTime seconds, and restores
 * normal animation speed on any exit.
 */
using UnityEngine;
public class PlayerFrozenState : PlayerState
{
	public override void Start(Player player)
	{
		player.SetAnimationSpeed(0);
	}
	
	public override void Update(Player player)
	{ 
		if (Time.time - player.StateStartTime > player.FrozenTime)
		{
			player.StartIdle();
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
		base.End (player, nextState);
		player.SetAnimationSpeed(1.0f);
	}
}
