/*
 * Runs the online crazy-rush state. On entry it plays the rush animation, makes the player
 * unhittable, starts and resets the skill, and attaches a dash effect lasting the skill's
 * duration. Each frame the local player steers and attacks, and every copy returns to idle once
 * that duration passes. Leaving restores hittability and ends an active chain skill.
 */
using UnityEngine;
public class OnlinePlayerCrazyRush : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Online_CrazyRush);
        player.isCanBeHit = false;
        player.GetSkill(ESkillType.Online_CrazyRush).Start(player);
        player.ResetAttack(ESkillType.Online_CrazyRush);

        CrazyRushSkill skill = player.GetSkill(ESkillType.Online_CrazyRush) as CrazyRushSkill;

        GameObject effecObj = VFXManager.GetInstance().CreateObject(
            "ZB_effect/vfx_bigzombie_dash",
			player.GetTransform(),
			Vector3.zero,
            player.GetTransform().forward,
			skill.Duration,
			true, 
            true);
        effecObj.transform.localPosition = new UnityEngine.Vector3(0, 5f, 10f);
    }
    public override void Update(Player player)
    {
        CrazyRushSkill skill = player.GetSkill(ESkillType.Online_CrazyRush) as CrazyRushSkill;
        if (player.IsLocal())
        {
            player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * skill.AutoTargetRadianSpeed);
            player.DoAttack(ESkillType.Online_CrazyRush);
        }
        // Timed in seconds since StateStartTime rather than by animation progress, so remote
        // copies also leave the state.
        if (Time.time - player.StateStartTime > skill.Duration)
        {
            player.StartIdle();
        }
    }
    public override void End(Player player, PlayerState nextState)
    {
        if (player.ChainSkill != null)
        {
            player.ChainSkill.End();
            player.EndSkill();
        }

        player.isCanBeHit = true;
    }
}
