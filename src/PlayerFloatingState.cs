/*
 * Moves the root transform's local height through a phase machine. UP integrates a start speed
 * against gravity until the configured top is reached, TOP_KEEP waits there, and DOWN falls until
 * below zero, then starts getting down. KEEP holds after a hit, then resumes rising or falling by
 * the sign of the stored speed. Exit clears the phase and, unless re-entering this state, zeroes
 * speed and height.
 */
using UnityEngine;
public class PlayerFloatingState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Floating);
		
		player.PlayerFloatingState = FloatingState.UP;
		
		// The start speed covers only the distance still to climb: a player already 2 up with a
		// top of 5 is launched for 3.
		float fUpDistance = GameWorld.GetInstance().CreatureParam.FightFloating.Up - player.RootTransform.localPosition.y;
	
		player.FloatingSpeed = CreatureFloatingState.calculateFloatingBeginSpeed(fUpDistance);
	} 

	public override void Update(Player player)  
	{
		Transform rootTransform = player.RootTransform;
		
		switch (player.PlayerFloatingState)
		{
		case FloatingState.UP:
			
			rootTransform.localPosition = rootTransform.localPosition 
				+ new Vector3(0, player.FloatingSpeed, 0) * Time.deltaTime;
			
			player.FloatingSpeed = player.FloatingSpeed - GameWorld.GetInstance().CreatureParam.FightFloating.Gravity * Time.deltaTime;
			
			// Snaps to the exact top, so any overshoot from a large frame step is discarded.
			if (rootTransform.localPosition.y > GameWorld.GetInstance().CreatureParam.FightFloating.Up || player.FloatingSpeed <= 0)
			{
				player.PlayerFloatingState = FloatingState.TOP_KEEP;
				player.FloatingTime = Time.time;
				
				rootTransform.localPosition = new Vector3(rootTransform.localPosition.x, 
				GameWorld.GetInstance().CreatureParam.FightFloating.Up, rootTransform.localPosition.z);
				
				player.FloatingSpeed = 0;
			}
			break;
			case FloatingState.TOP_KEEP:
			
			if (Time.time - player.FloatingTime > GameWorld.GetInstance().CreatureParam.FightFloating.TimeInTop)
			{
				player.PlayerFloatingState = FloatingState.DOWN;
			}
			
			break;
			case FloatingState.DOWN:			
			
			rootTransform.localPosition = rootTransform.localPosition 
				+ new Vector3(0, player.FloatingSpeed, 0) * Time.deltaTime;
			
			player.FloatingSpeed = player.FloatingSpeed - GameWorld.GetInstance().CreatureParam.FightFloating.Gravity * Time.deltaTime;
			
			// Speed is zero or negative here, so height keeps dropping until landing snaps it to
			// zero.
			if (rootTransform.localPosition.y < 0)
			{
				player.PlayerFloatingState = FloatingState.NONE;
				rootTransform.localPosition = UnityEngine.Vector3.zero;
				
				player.StartGetDown();
			}
			
			break;
			case FloatingState.KEEP:
			
			if (Time.time - player.FloatingTime > GameWorld.GetInstance().CreatureParam.FightFloating.TimeBeHit)
			{
				if (player.FloatingSpeed <= 0)
				{
					player.PlayerFloatingState = FloatingState.DOWN; 
				}
				else
				{
					player.PlayerFloatingState = FloatingState.UP;
				}
			}		
				
			break;
		}
	}  
	
	public override void End(Player player, PlayerState nextState)
	{
		base.End(player, nextState);
		player.PlayerFloatingState = FloatingState.NONE;
		
		if (nextState != this)
		{
			player.FloatingSpeed = 0;
			player.RootTransform.localPosition = UnityEngine.Vector3.zero;
		}
	}
}
