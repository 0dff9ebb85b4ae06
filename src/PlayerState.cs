/*
 * Serves as the base for the player's states. Each state must implement Update, may override
 * Start, and by default clears player state on End. Two shared helpers drive combo attacks.
 * UpdateStartHelpAttack begins a combo from a fire press. UpdateHelpAttack runs each frame of a
 * hit: it casts a skill when the combo gauge is full, chains to the next hit, breaks into
 * movement, or ends the hit at animation time 0.9.
 */
using UnityEngine;

public abstract class PlayerState : GameUnitState
{
    public abstract void Update(Player player);

    public virtual void Start(Player player)
    {

    }

    /// <summary>
    /// Overrides that call base.End keep ClearState; overrides that don't, such as the melee and
    /// move states, skip it.
    /// </summary>
    public virtual void End(Player player, PlayerState nextState)
    {
        player.ClearState();
    }

    protected void UpdateHelpAttack(Player player, PlayerState nextState, bool shouldNotTurn = false)
    {
        // Turning toward input only happens inside attack check range and when the world's combo
        // turn speed is positive. shouldNotTurn lets a step lock its facing.
        if (!shouldNotTurn && player.IsInAttackCheckRange() && GameWorld.GetInstance().ComboTurnSpeedRad > 0f)
        {
            player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * GameWorld.GetInstance().ComboTurnSpeedRad);
        }

        InputController controller = player.InputController;

        // check combo attack
        if (controller.inputInfo.fire
            && ComboManager.sGetInstance().isFull)
        {
            ComboManager.sGetInstance().UseComboSlot();

            player.CastSkill(EActState.NONE);
            player.ActiveAfterSkill();
        }
        else if (nextState != null && player.CanCancelContinueAttack(player.CurrentAnimTime))
        {
            Vector3 dir = controller.inputInfo.moveDirection;

            // get direction to enemy
            bool existEnemy = false;
            // The stored target is kept while it is still playing. Otherwise the last hit enemy
            // becomes the target, and with none the player's forward axis is used.
            if (IsInPlayingState(player.HelpAttackTarget))
            {
                existEnemy = true;
            }
            else
            {
                player.HelpAttackTarget = player.GetLastHitEnemy();
                if (player.HelpAttackTarget != null)
                    existEnemy = true;
            }

            Vector3 enemyDir;
            if (existEnemy)
            {
                enemyDir = player.HelpAttackTarget.GetPosition() - player.GetPosition();
            }
            else
            {
                enemyDir = player.GetTransform().forward;
            }
            enemyDir.y = 0;

            if (player.InputFireTriggered)
            {
                player.SetState(nextState);
            }
            else if (dir.sqrMagnitude > 0.01 && Vector3.Angle(enemyDir, dir) > 30f)
            {
                player.SetState(Player.MOVE_STATE);
            }
        }

        // Fire is buffered only inside the CanRecvInput window, so a timely press lets the chain
        // check above move into nextState on a later frame.
        if (player.InputFire() && !player.InputFireTriggered && player.CanRecvInput(player.CurrentAnimTime))
        {
            player.InputFireTriggered = player.InputFire();
        }

        // go to next state
        if (player.CurrentAnimTime > 0.9f)
        {
            Vector3 dir = controller.inputInfo.moveDirection;
            if (dir.sqrMagnitude > 0.01)
            {
                player.SetState(Player.MOVE_STATE);
            }
            else
            {
                player.SetState(Player.PLAYER_IDLE);
            }
        }
    }

    protected void UpdateStartHelpAttack(Player player)
    {
        // A full combo gauge turns the start into a skill cast and spends a slot up front;
        // otherwise the first melee hit starts.
        GameUnit target = player.HelpAttackTarget = player.FindHelpAttackTarget();
        player.mIsHelpAttackSkill = ComboManager.sGetInstance().isFull;
        if (player.mIsHelpAttackSkill)
        {
            ComboManager.sGetInstance().UseComboSlot();
        }
        if (player.IsAutoCombo)
        {
            // With auto combo, a target at or beyond ATTACK_RANGE_SQR (squared distance) sends the
            // player to AUTO_MOVE_STATE first. With no target, the player attacks in place.
            if (target == null ||
                (player.GetPosition() - target.GetPosition()).sqrMagnitude < player.GetParam(EParamName.ATTACK_RANGE_SQR))
            {
                if (player.mIsHelpAttackSkill)
                {
                    player.CastSkill(EActState.NONE);
                    player.ActiveAfterSkill();
                }
                else
                {
                    player.SetState(Player.MELEE_ATTACK_STATE);
                    player.OnStartComboAttack();
                }
            }
            else
            {
                player.SetState(Player.AUTO_MOVE_STATE);
            }
        }
        else
        {
            if (player.mIsHelpAttackSkill)
            {
                player.CastSkill(EActState.NONE);
                player.ActiveAfterSkill();
            }
            else
            {
                player.SetState(Player.MELEE_ATTACK_STATE);
                player.OnStartComboAttack();
            }
        }
    }
}
