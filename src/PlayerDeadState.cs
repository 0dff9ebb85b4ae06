/// <summary>
/// Plays the death animation. In multiplayer it prepares lying on entry and calls DeadLying(5) each
/// frame past 90%; otherwise it reports PlayerDead to the world.
/// </summary>
public class PlayerDeadState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Dead);
		if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			player.OnPreDeadLying();
		}
	}
	public override void Update(Player player)
	{
		if (player.CurrentAnimTime > 0.9)
		{
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
			{
				player.DeadLying(5);
			}
			else
			{
				GameWorld.GetInstance().PlayerDead();
			}
		}
	}
}
