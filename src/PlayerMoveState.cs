/*
 * Moves the local player: while there is move input, the player turns to it, walks along its
 * forward axis and refreshes LastTimeRecvInput. Fire starts the help attack flow from PlayerState.
 * Still input returns the player to idle only when CanAdvancedMove holds.
 */
using UnityEngine;

public class PlayerMoveState : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Move);
    }

    public override void Update(Player player)
    {
        if (player.IsLocal())
        {
            InputController controller = player.InputController;

            if (controller.IsMoving())
            {
                player.UpdateDirection();

                Vector3 dir = player.GetTransform().forward;
                player.Move(dir);
                player.LastTimeRecvInput = Time.time;
            }
            else
            {
                if (!player.CanAdvancedMove())
                {
                    player.UpdateDirection();
                }
            }

            if (controller.inputInfo.fire)
            {
                UpdateStartHelpAttack(player);
            }
            else if(controller.IsStill() && player.CanAdvancedMove())
            {
                player.SetState(Player.PLAYER_IDLE);
            }
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        // Entering the melee attack keeps the help attack running, because UpdateStartHelpAttack
        // moves into MELEE_ATTACK_STATE from this state.
        if (player.IsHelpAttackState() && nextState != Player.MELEE_ATTACK_STATE)
        {
            player.OnHelpAttackEnd();
        }
    }
}
