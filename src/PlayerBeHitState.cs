/// <summary>
/// Plays the hit reaction and requests idle past 90% of the animation; leaving always calls EndHit.
/// </summary>
public class PlayerBeHitState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.BeHit);
	}
	
	public override void Update(Player player)
	{
		// 硬直后就让它idle
		if (player.CurrentAnimTime > 0.9)
		{
            player.SyncStartIdle();
		}
	}
	
	public override void End(Player player, PlayerState nextState)
	{
		player.EndHit();
	}
}
