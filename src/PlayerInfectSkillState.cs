/// <summary>
/// Plays the infect animation, returns to idle past 90%, and stops any running chain when leaving
/// for any state.
/// </summary>
class PlayerInfectSkillState : PlayerState
{
	public override void Start (Player player)
	{		
		player.PlayAnim((int)EPlayerAnim.Infect);
	}

	public override void Update (Player player)
	{
		float time = player.CurrentAnimTime;
		
		if (time > 0.9f)
		{
			player.SetState(Player.PLAYER_IDLE);
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
		if (player.GetActState() == EActState.CHAIN)
		{		
			player.OnChainStop();
		}
	}
}
