/*
 * Runs the main spray phase. Start spawns the spray effect, starts the spray skill, makes the
 * player unhittable and loops the spray sound. Update steers toward move input at the skill's turn
 * speed and moves on to PLAYER_SPRAY_STATE03 after the skill's Duration. End undoes each of these
 * steps.
 */
using UnityEngine;

public class PlayerSprayState : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Spray02);

        // TransformDirection rotates the local offset (0, 3, 2) into world axes without adding the
        // player's position, giving 3 up and 2 ahead relative to facing.
        Vector3 pos = player.GetTransform().TransformDirection(new Vector3(0, 3, 2));
        GameObject vfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/fx008_pengduye",
            player.GetTransform(), pos, player.GetTransform().forward, 5f, true, true, 1f, 1f);
        player.AddVFXObject(vfxObject);

        player.ResetAttack(ESkillType.Spray);
        player.GetSkill(ESkillType.Spray).Start(player);

        player.isCanBeHit = false;


        player.PlaySoundSingleLoop(ESoundName.sound_spray);
    }

    public override void Update(Player player)
    {
        CharacterSpraySkill skill = player.GetSkill(ESkillType.Spray) as CharacterSpraySkill;
        player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * skill.AutoTargetRadianSpeed);

        // end state
        if ((Time.time - player.StateStartTime) > skill.Duration)
        {
            player.SetState(Player.PLAYER_SPRAY_STATE03);
        }
    }

    public override void End(Player player, PlayerState nextState)
    {
        base.End(player, nextState);

        player.isCanBeHit = true;

        if (player.GetActState() == EActState.CHAIN && nextState != Player.PLAYER_SPRAY_STATE03)
        {
            player.OnChainStop();
        }
        player.EndSkill();
        player.StopSound(ESoundName.sound_spray);
    }
}
