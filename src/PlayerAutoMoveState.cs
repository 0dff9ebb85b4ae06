/*
 * Moves the player toward an assistant's follow point during a help attack, with physics off for
 * the whole state. Each frame it drops to idle if the help attack is over and may turn toward
 * input. Once within ComboIdleDistanceSqr after at least half a second, it switches to the melee
 * pre-attack; otherwise the local player walks there without turning. Exit re-enables physics and
 * ends the help attack unless the next state continues the combo.
 */
using UnityEngine;
public class PlayerAutoMoveState : PlayerState
{
	public override void Start (Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Move);
		player.ChangeDirectionTime = 0;

		player.SetPhysicsEnable(false);
	}
	
	public override void Update (Player player)
	{ 
        if (!player.IsAssistInHelpAttack())
        {
            player.SetState(Player.PLAYER_IDLE);
        }
        else
        {
			if (GameWorld.GetInstance().ComboTurnSpeedRad > 0 
				&& player.InputController.inputInfo.moveDirection.sqrMagnitude > 0.01)
			{
				player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime 
				                  * GameWorld.GetInstance().ComboTurnSpeedRad);
			}
			
            Assistant assistant = GameUnit.CurrentComboGameUnit as Assistant;
            Transform targetTransform = null;

            // The slot comes from the combo unit's own index: index 0 targets FollowTransform[1],
            // and any other index targets FollowTransform[0].
            if (assistant.mIndex == 0)
            {
                targetTransform = GameUnit.CurrentComboGameUnit.FollowTransform[1];
            }
            else
            {
                targetTransform = GameUnit.CurrentComboGameUnit.FollowTransform[0];
            }

            if (Vector3.SqrMagnitude(player.GetPosition() - targetTransform.position) < player.ComboIdleDistanceSqr && (Time.time - player.StateStartTime > 0.5f))
            {
                player.SetState(Player.PRE_MELEE_ATTACK_STATE_04);
            }
            else
            {
                if (player.IsLocal())
                {
                    player.MoveTowardWithoutChangeOrientation(targetTransform.position);
                }
            }
        } 
	}
	
	public override void End (Player player, PlayerState nextState)
	{
        player.SetPhysicsEnable(true);
        if (player.IsHelpAttackState()
            && nextState != Player.MELEE_ATTACK_STATE_04
            && nextState != Player.PRE_MELEE_ATTACK_STATE_04 
            && nextState != Player.MOVE_FORWARD_STATE)
        {
            player.OnHelpAttackEnd();
        }
	}
}
