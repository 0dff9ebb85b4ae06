/*
 * Plays a configured animation, making the player unhittable when mIsInvincible is set. Past
 * animation time 0.9 it moves to mNextState, routing idle through OnSkillStateFinish.
 */
using UnityEngine;

public class PlayerPlayAnimState : PlayerState
{
    public EPlayerAnim mAnim;
    public PlayerState mNextState;
    public bool mIsInvincible;

    public override void Start(Player player)
    {
        player.PlayAnim((int)mAnim);

        player.isCanBeHit = !mIsInvincible;
    }

    public override void Update(Player player)
    {
        if (player.CurrentAnimTime > 0.9f)
        {
            if (mNextState == Player.PLAYER_IDLE)
                player.OnSkillStateFinish(this);
            else
                player.SetState(mNextState);
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);

        // End restores hit vulnerability and stops any chain act. For Attack04 it also ends the
        // skill, unless the shooting state follows.
        player.isCanBeHit = true;

        if (player.GetActState() == EActState.CHAIN)
        {
            player.OnChainStop();
        }

        if (mAnim == EPlayerAnim.Attack04 && nextState != Player.ONLINE_SHOOTING_STATE)
        {
            player.EndSkill();
        }
    }
}
