/*
 * Slides the player toward the shared previous combo unit position, with physics off and facing
 * unchanged. Once within 0.2 units (squared distance below 0.04), it switches to the fourth melee
 * attack. End restores physics and closes the help attack unless that attack follows.
 */
using UnityEngine;

public class PlayerMoveForward : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Move);
        player.ChangeDirectionTime = 0f;

        player.SetPhysicsEnable(false);
    }

    public override void Update(Player player)
    {
        player.MoveTowardWithoutChangeOrientation(GameUnit.PreviousComboGameUnitPosition);

        if ((player.GetPosition() - GameUnit.PreviousComboGameUnitPosition).sqrMagnitude < 0.04f)
        {
            player.SetState(Player.MELEE_ATTACK_STATE_04);
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);

        player.SetPhysicsEnable(true);

        if (player.IsHelpAttackState() && nextState != Player.MELEE_ATTACK_STATE_04)
        {
            player.OnHelpAttackEnd();
        }
    }
}
