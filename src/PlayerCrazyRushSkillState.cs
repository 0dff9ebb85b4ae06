/*
 * Second phase of the crazy rush. Entry plays the rush animation, attaches a two-second piercing
 * effect, starts the skill, makes the player unhittable and loops its sound. Each frame it steers
 * and attacks, and after the skill's duration it moves to the third phase. Exit ends the chain
 * skill, restores hittability, stops the sound, and stops the chain unless heading to that third
 * phase.
 */
using UnityEngine;
public class PlayerCrazyRushSkillState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.CrazyRush02);
		
		GameObject effecObj = VFXManager.GetInstance().CreateObject(
			"ZB_effect/fx011_chuanci",
			player.GetTransform(),
			new UnityEngine.Vector3(0, 6.5f, 0),
			player.GetTransform().forward,
			2,
			true,
			true);
        player.AddVFXObject(effecObj);
		player.GetSkill(ESkillType.CrazyRush).Start(player);
		player.ResetAttack(ESkillType.CrazyRush);
		
		player.isCanBeHit = false;
		player.PlaySoundSingleLoop(ESoundName.sound_crazyrush);
	}
	
	public override void Update(Player player)
	{ 
		CrazyRushSkill skill = player.GetSkill(ESkillType.CrazyRush) as CrazyRushSkill; 
		player.TurnAround(player.InputController.inputInfo.moveDirection, Time.deltaTime * skill.AutoTargetRadianSpeed);
		player.DoAttack(ESkillType.CrazyRush);
		
		float time = player.CurrentAnimTime;
		
		// Measured in seconds since entry, not by animation progress.
		if (Time.time - player.StateStartTime > skill.Duration)
		{
			player.SetState(Player.PLAYER_CRAZY_RUSH_STATE03);
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
        if (player.ChainSkill != null)
        {
            player.ChainSkill.End();
            player.EndSkill();
        }
		
		player.isCanBeHit = true;
		
		if (player.GetActState() == EActState.CHAIN
			&& nextState != Player.PLAYER_CRAZY_RUSH_STATE03)
		{		
			player.OnChainStop();
		}
		
		player.StopSound(ESoundName.sound_crazyrush);
	}
}
