/*
 * Runs one melee combo step. Start plays the configured animation, sets the fight type and spawns
 * the opening effect. Update fires timed effects and sounds at animation marks; on the local
 * player it also turns, attacks and hands off to the combo logic shared in PlayerState. End closes
 * the help attack unless the next state is this step's combo successor, and it stops the rush
 * sound. Remote players, and flag mode, simply return to idle once animation time passes 0.8.
 */
using UnityEngine;

public class PlayerMeleeAttackState : PlayerState
{
    /// <summary>
    /// Animation, fight type and turn lock are set per instance, so one class serves every combo
    /// step. mFightType selects which effects, sounds and combo branches apply.
    /// </summary>
    public EPlayerAnim mAnim;
    public EFightType mFightType;
    public bool mShouldNotTurn;

    public override void Start(Player player)
    {
        player.PlayAnim((int)mAnim);

        // With auto combo, only the first hit switches the act state to HELP_ATTACK. Without it, a
        // local player looks for a help attack target on each later hit.
        if (player.IsAutoCombo)
        {
            if (mFightType == EFightType.EATTACK_ONE)
                player.SetActState(EActState.HELP_ATTACK);
        }
        else
        {
            if (player.IsLocal() && mFightType != EFightType.EATTACK_ONE)
            {
                player.FindHelpAttackTarget();
            }
        }

        player.DoAutoTurn(0f);

        player.SetFightType(mFightType, player.IsFlagMode());

        // Clearing the buffered fire press means a press must arrive during this step for
        // UpdateHelpAttack to chain into the next state.
        player.InputFireTriggered = false;
        
        // vfx effect
        if (mFightType == EFightType.EATTACK_ONE)
        {
            if (!player.IsFlagMode())
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust_particle", player.GetTransform(), Vector3.up, player.GetTransform().forward, 0.8f, true, false, 1f, 1f);
        }
        else if (mFightType == EFightType.EATTACK_TWO)
        {
            VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack02", player, Vector3.zero, -1f, true, false);
        }
        else if (mFightType == EFightType.EATTACK_THREE)
        {
            VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack03", player, Vector3.zero, -1f, true, false);
        }
        else if (mFightType == EFightType.EATTACK_INSPIRE)
        {
            VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_player_ClawAttack06", player, Vector3.zero, -1f, true, false);
        }
        else if (mFightType == EFightType.EATTACK_ALLATTACK)
        {
            VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_player_ClawAttack07", player, Vector3.zero, -1f, true, false);
        }
    }

    public override void Update(Player player)
    {
        float time = player.CurrentAnimTime;



        // Each effect is tied to its own mark passed to IsAnimTriggered, for example 0.4 for the
        // fourth hit and 0.32 for the berserker hit.
        if (!player.IsFlagMode())
        {
            if (mFightType == EFightType.EATTACK_ONE)
            {
                if (player.IsAnimTriggered(0.01f))
                {
                    VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack01", player, Vector3.zero, -1f, true, false);
                }
               
            }
            else if (mFightType == EFightType.EATTACK_FOUR)
            {
                if (player.IsAnimTriggered(0.4f))
                {
                    VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack04", player, Vector3.zero, -1f, true, false);
                    // The second effect is created with a different flag from the first and is
                    // registered on the player through AddVFXObject.
                    GameObject vfxObject = VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack05", player, Vector3.zero, -1f, false, false);
                    player.AddVFXObject(vfxObject);
                }
            }
            else if (mFightType == EFightType.EATTACK_BERSERKER)
            {
                if (player.IsAnimTriggered(0.32f))
                {
                    VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack04", player, Vector3.zero, -1f, true, false);
                    GameObject vfxObject = VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_Player_ClawAttack05", player, Vector3.zero, -1f, false, false);
                    player.AddVFXObject(vfxObject);
                }
            }
        }
        else
        {
            if (mFightType == EFightType.EATTACK_ONE)
            {
                if (player.IsAnimTriggered(0.45f))
                {
                    // In flag mode the first hit places one effect 4 units in front of the player
                    // instead of the claw effects.
                    Vector3 position = player.GetTransform().position + player.GetTransform().forward * 4f;
                    VFXManager.GetInstance().CreateObject("ZB_effect/vfx_bigzombie_attack", position, -1f, false, false, 1f);
                }
            }
        }

        // Only the local player turns, deals damage and decides transitions; other copies just go
        // idle after time 0.8.
        if (player.IsLocal())
        {
            player.DoAutoTurn(time);

            // do attack
            player.DoMeleeAttack();
#region sound
            // sound
            if (mFightType == EFightType.EATTACK_INSPIRE)
            {
                if (player.IsAnimTriggered(0.25f))
                {
                    player.PlaySoundSingleLoop(ESoundName.sound_crazyrush);
                }
            }
            else if (mFightType == EFightType.EATTACK_ALLATTACK)
            {
                if (player.IsAnimTriggered(0.07f))
                {
                    player.PlaySoundSingleLoop(ESoundName.sound_crazyrush);
                }
            }
            #endregion
            if (!player.IsFlagMode())
            {
                // Outside flag mode, the shared combo logic in PlayerState chooses the next state.
                // In flag mode nothing chains and the step ends at 0.8.
                UpdateHelpAttack(player, player.GetNextAttackState(this), mShouldNotTurn);
                
                UpdateSoundEnd(player);
            }
            else
            {
                if (time > 0.8f)
                    player.StartIdle();
            }
        }
        else
        {
            if (time > 0.8f)
                player.StartIdle();
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        // combo attack
        if (player.IsHelpAttackState() && nextState != player.GetNextAttackState(this))
        {
            player.OnHelpAttackEnd();
        }

        // stop sound
        if (mFightType == EFightType.EATTACK_INSPIRE || mFightType == EFightType.EATTACK_ALLATTACK)
        {
            player.StopSound(ESoundName.sound_crazyrush);
        }
    }

    /// <summary>
    /// Stops the looping rush sound at a later mark than the one that started it: 0.25 to 0.56 for
    /// inspire, and 0.07 to 0.5 for the all-attack.
    /// </summary>
    void UpdateSoundEnd(Player player)
    {
        float time = player.CurrentAnimTime;
        if (mFightType == EFightType.EATTACK_INSPIRE)
        {
            if (player.IsAnimTriggered(0.56f))
            {
                player.StopSound(ESoundName.sound_crazyrush);
            }
        }
        else if (mFightType == EFightType.EATTACK_ALLATTACK)
        {
            if (player.IsAnimTriggered(0.5f))
            {
                player.StopSound(ESoundName.sound_crazyrush);
            }
        }
    }
}
