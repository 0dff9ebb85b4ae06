/*
 * Runs the online curved-shot state. Entry plays the shooting animation, makes the player
 * unhittable, zeroes the shot counter and circle flag, and starts the skill. Each frame the local
 * player steers and fires, a shoot effect spawns at the 0.15 animation trigger, and past 95% the
 * state hands off to the post-shot state, which ends the chain skill.
 */
using UnityEngine;
public class OnlinePlayerShotState : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Online_Shooting);
        player.isCanBeHit = false;

        player.CurvedShotCount = 0;
        player.StartCircle = false;

        player.GetSkill(ESkillType.Online_CurvedShot).Start(player);
        player.ResetAttack(ESkillType.Online_CurvedShot);
    }
    public override void Update(Player player)
    {
        if (player.IsLocal())
        {
            OnlineCurvedShotSkill skill = player.GetSkill(ESkillType.Online_CurvedShot) as OnlineCurvedShotSkill;
            player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * skill.AutoTargetRadianSpeed);
            skill.Do(player);
        }
        // 触发特效
        if (player.IsAnimTriggered(0.15f))
        {
            GameObject obj = VFXManager.GetInstance().CreateObject(
                "ZB_effect/vfx_bigzombie_shoot",
			    player.GetTransform(),
			    Vector3.zero,
			    Vector3.zero,
			    5,
			    true,
			    false
                );
            // Rotates the effect 270 degrees about X and moves it to local offset (3, 8, 9).
            obj.transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(270, 0, 0));
            obj.transform.localPosition = new UnityEngine.Vector3(3f, 8f, 9f);
        }
        float time = player.CurrentAnimTime;
        if (time > 0.95f)
        {
            player.SetState(Player.ONLINE_POST_SHOT_STATE);
        }
    }
}
