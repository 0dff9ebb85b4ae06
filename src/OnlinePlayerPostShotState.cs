/// <summary>
/// After the base end runs, finishes and clears any active chain skill.
/// </summary>
public class OnlinePlayerPostShotState : PlayerPlayAnimState
{
    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);
        if (player.ChainSkill != null)
        {
            player.ChainSkill.End();
            player.EndSkill();
        }
    }
}
