/*
 * Plays the fart animation with a five-second effect, resets the attack and cooldown, and makes
 * the player unhittable. It attacks every frame and reports finish past 90%. On exit it stops any
 * chain, restores hittability and ends the skill.
 */
using UnityEngine;
public class PlayerFartState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Fart);
		VFXManager.GetInstance().CreateObject(
			"ZB_effect/fx009_shenlongquan",
			player.GetTransform(),
			Vector3.zero,
			player.GetTransform().forward,
			5);
				
		player.ResetAttack(ESkillType.Fart);
		player.isCanBeHit = false;
		
		ICharacterSkill skill = player.GetSkill(ESkillType.Fart);
		
		skill.ResetCoolDown();
		
	}
	
	public override void Update(Player player)
	{
		player.DoAttack(ESkillType.Fart);
		
		float time = player.CurrentAnimTime;
		
		if (time > 0.9f)
		{
			player.OnSkillStateFinish(this);
		}
	}
	
	public override void End (Player player, PlayerState nextState)
	{
		if (player.GetActState() == EActState.CHAIN)
		{		
			player.OnChainStop();
		}
		
		player.isCanBeHit = true;
		player.EndSkill();
	}
}
