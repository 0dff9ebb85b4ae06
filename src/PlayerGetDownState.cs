/// <summary>
/// Plays the fall-down animation and sound while the player is unhittable, then switches to lying
/// past 90%; exit restores hittability.
/// </summary>
public class PlayerGetDownState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.GetDown);
		player.isCanBeHit = false;
		
		player.PlaySound(ESoundName.sound_fall);
	} 

	public override void Update(Player player)
	{ 
		if (player.CurrentAnimTime > 0.9)
		{
			player.StartLying();
		}
	}

	public override void End(Player player, PlayerState nextState)
	{
		base.End(player, nextState);
		player.isCanBeHit = true;
	}
}
