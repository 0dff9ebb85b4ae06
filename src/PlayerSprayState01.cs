/*
 * Runs the spray wind-up: it plays Spray01 with the player unhittable and resets the spray skill's
 * cooldown. Past animation time 0.9 it hands over to PLAYER_SPRAY_STATE02. A chain act is stopped
 * only if another state interrupts.
 */
using UnityEngine;

public class PlayerSprayState01 : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Spray01);
        player.isCanBeHit = false;

        CharacterSpraySkill skill = player.GetSkill(ESkillType.Spray) as CharacterSpraySkill;
        skill.ResetCoolDown();
    }

    public override void Update(Player player)
    {
        if (player.CurrentAnimTime > 0.9f)
        {
            player.SetState(Player.PLAYER_SPRAY_STATE02);
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);

        if (player.GetActState() == EActState.CHAIN && nextState != Player.PLAYER_SPRAY_STATE02)
        {
            player.OnChainStop();
        }

        player.isCanBeHit = true;
    }
}
