/// <summary>
/// Plays the get-up animation while unhittable and requests idle past 90%. On exit it ends the hit
/// before restoring hittability.
/// </summary>
public class PlayerGetUpState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.GetUp);
		player.isCanBeHit = false;
	}

	public override void Update(Player player)
	{
		if (player.CurrentAnimTime > 0.9)
		{
			player.SyncStartIdle();
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
		player.EndHit();
		base.End(player, nextState);
		player.isCanBeHit = true;
	}
}
