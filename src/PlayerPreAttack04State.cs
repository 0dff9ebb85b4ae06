/*
 * Waits before the fourth attack while the local player assists another unit's combo. The player
 * idles and may turn toward move input at the world's combo turn speed. It returns to idle once it
 * is no longer assisting, and it auto-moves when it is farther than the follow distance from the
 * combo unit's first follow transform.
 */
using UnityEngine;

public class PlayerPreAttack04State : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Idle);
    }

    public override void Update(Player player)
    {
        if (player.IsLocal())
        {
            float time = player.CurrentAnimTime;

            InputController controller = player.InputController;

            if (GameWorld.GetInstance().ComboTurnSpeedRad > 0f
                && player.InputController.inputInfo.moveDirection.sqrMagnitude > 0.1)
            {
                player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * GameWorld.GetInstance().ComboTurnSpeedRad);
            }

            if (!player.IsAssistInHelpAttack())
            {
                player.SetState(Player.PLAYER_IDLE);
            }
            else
            {
                Transform tran = GameUnit.CurrentComboGameUnit.FollowTransform[0];

                // The 0.5 second wait after entering keeps the player from leaving for
                // AUTO_MOVE_STATE at once. Squared distances are compared to match
                // ComboFollowDistanceSqr.
                if ((player.GetPosition() - tran.position).sqrMagnitude > player.ComboFollowDistanceSqr
                    && Time.time - player.StateStartTime > 0.5f)
                {
                    player.SetState(Player.AUTO_MOVE_STATE);
                }
            }
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        // combo attack
        if (player.IsHelpAttackState() && nextState != Player.MELEE_ATTACK_STATE_04
            && nextState != Player.AUTO_MOVE_STATE && nextState != Player.MOVE_FORWARD_STATE)
        {
            player.OnHelpAttackEnd();
        }
    }
}
