/*
 * Runs an infect attack without capture. Entry plays the animation with a two-second effect, makes
 * the player unhittable, and resets cooldown and attack. Each frame it auto-turns within the
 * skill's allowed window, attacks once the skill triggers, and reports finish past 90%. Exit stops
 * a running chain and restores hittability.
 */
using UnityEngine;
public class PlayerInfectWithoutCaptureState : PlayerState
{
	public override void Start(Player player)
	{
		player.PlayAnim((int)EPlayerAnim.Infect);
		VFXManager.GetInstance().CreateObject(
			"ZB_effect/vfx_Player_SpecialAttack",
			player.GetTransform(),
			new Vector3(0, 0, 0),
			player.GetTransform().forward,
			2, 
            true,
            false,
            1,
            1);
		player.isCanBeHit = false;
		
		CharacterInfectSkill skill = player.GetSkill(ESkillType.Infect) as CharacterInfectSkill;		
		skill.ResetCoolDown();
		
		player.ResetAttack(ESkillType.Infect);
	}
	
	public override void Update(Player player)
	{
		CharacterInfectSkill skill = player.GetSkill(ESkillType.Infect) as CharacterInfectSkill;		
		float normalizedTime = player.CurrentAnimTime;		
		// The skill uses normalized animation time to decide whether turning is still allowed.
		if (skill.CanAutoTurn(normalizedTime))
		{
			player.AutoTurn(skill.AutoTargetSpeed, UnityEngine.Vector3.zero, false);
		}
		if (player.IsSkillTriggered(ESkillType.Infect))
		{
			player.DoAttack(ESkillType.Infect); 
		}
		if (normalizedTime > 0.9f)
		{
			player.OnSkillStateFinish(this);
		}
	}
	
	public override void End(Player player, PlayerState nextState)
	{
		if (player.GetActState() == EActState.CHAIN)
		{
			player.OnChainStop();
		}
		
		player.isCanBeHit = true;
	}
}
