/*
 * Plays the flag-mode or normal stun animation and attaches a stun effect lasting mStunTime at the
 * player's stun position and scale. It loops the stun sound and returns to idle once mStunTime
 * seconds have passed since the state began. End stops the sound.
 */
using UnityEngine;

public class PlayerStunState : PlayerState
{
    public override void Start(Player player)
    {
        int name = player.IsFlagMode() ? (int)EPlayerAnim.Online_Stun : (int)EPlayerAnim.Stun;
        player.PlayAnim(name);

        GameObject vfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_Stun_001",
            player.GetTransform(), player.GetStunVFXPos(), player.GetTransform().forward, player.mStunTime, true, true, 1f, 1f);
        player.AddVFXObject(vfxObject);
        player.PlaySoundSingleLoop(ESoundName.sound_stun);

        vfxObject.transform.localScale = player.GetStunVFXScale();
    }

    public override void Update(Player player)
    {
        if (Time.time - player.StateStartTime > player.mStunTime)
        {
            player.SetState(Player.PLAYER_IDLE);
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);

        player.StopSound(ESoundName.sound_stun);
    }
}
