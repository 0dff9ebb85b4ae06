/// <summary>
/// First phase of the crazy rush: plays the wind-up animation while unhittable, resets the skill's
/// cooldown on entry, and moves to phase two past 90%. Exiting anywhere else during a chain stops
/// the chain.
/// </summary>
public class PlayerCrazyRushState01 : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.CrazyRush01);
		player.isCanBeHit = false;
		
		CrazyRushSkill Skill = player.GetSkill(ESkillType.CrazyRush) as CrazyRushSkill;
		
		Skill.ResetCoolDown();
	}
	
	public override void Update(Player player)
	{
		if (player.CurrentAnimTime > 0.9f)
		{
			player.SetState(Player.PLAYER_CRAZY_RUSH_STATE02);
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
		base.End (player, nextState);
		player.isCanBeHit = true;
		
		if (player.GetActState() == EActState.CHAIN
			&& nextState != Player.PLAYER_CRAZY_RUSH_STATE02)
		{		
			player.OnChainStop();
		}
	}
}
