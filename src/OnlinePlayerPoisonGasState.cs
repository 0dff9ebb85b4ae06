/*
 * Runs the online poison-gas state. Entry plays its animation, makes the player unhittable, starts
 * and resets the skill, and spawns a three-second shake effect matched to the animator speed. The
 * local player attacks each frame, the state goes idle past 85% of the animation, and exit
 * restores hittability and ends an active chain skill.
 */
using UnityEngine;
public class OnlinePlayerPoisonGasState : PlayerState
{
    public override void Start(Player player)
    {
        player.PlayAnim((int)EPlayerAnim.Online_PoisonGas);
        player.isCanBeHit = false;
        player.GetSkill(ESkillType.Online_PoisonGas).Start(player);
        player.ResetAttack(ESkillType.Online_PoisonGas);
        GameObject obj = VFXManager.GetInstance().CreateObject(
                "ZB_effect/vfx_bigzombie_shake",
			    player.GetTransform(),
			    Vector3.zero,
                player.GetTransform().forward,
			    3,
			    false,
                false, 
                player.GetAnimator().speed);

        // Tilts the effect 270 degrees about X.
        obj.transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(270, 0, 0));
    }
    public override void Update(Player player)
    {
        if (player.IsLocal())
        {
            player.DoAttack(ESkillType.Online_PoisonGas);
        }
        float time = player.CurrentAnimTime;
        if (time > 0.85f)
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
