/*
 * Defines the priest enemy, a healer that targets other enemies instead of the player. Init sets a
 * heal normal skill plus healing pulse and shield skills, then picks a special at random.
 * GetTarget rescans the scene's enemies only when forced or when its timer is ready, and otherwise
 * returns the cached target. GetAttackTarget still reaches the base targeting.
 */
using UnityEngine;
using System.Collections.Generic;

public class Priest : Enemy
{
	private NormalAttackSkill mHealSkill;
	private HealingPulseSkill mHealingPulseSkill;
	
	public Priest()
	{
		this.mCreatureType = ECreatureType.PRIEST_ENEMY;
		this.mAnimNames = new string[]
		{
			"Base.Idle",
			"Base.Run",
			"Base.Attack",
			"Base.BeHit",
			"Base.Stun",
			"Base.Floating",
			"Base.Dead",
			" ",
			" ",
			" ",
			"Base.Power",
			" ",
			"Base.Lying",
			"Base.GetUp",
			"Base.GetDown"
		};
	}
	
	public override void Init()
	{
		base.Init();
		this.mHealSkill = (base.InitNormalSkill(ESkillType.CreatureHeal, Creature.HEAL_STATE) as NormalAttackSkill);
		this.mHealingPulseSkill = (base.InitSkill(ESkillType.HealingPulse, Creature.HEALING_PULSE_STATE) as HealingPulseSkill);
		base.InitSkill(ESkillType.HealingShield, Creature.HEALING_SHIELD_STATE);
		this.SetRandomSkill();
	}
	
	public GameUnit GetAttackTarget()
	{
		return base.GetTarget(false);
	}
	
	public override GameUnit GetTarget(bool force = false)
	{
		if (force || this.mChooseTargetPlayerTimer.Ready2())
		{
			Dictionary<string, Enemy> enemies = GameScene.GetInstance().GetEnemies();
			if (enemies.Count > 0)
			{
				// Starting at 1 means only an enemy below full HP percent can become the heal
				// pick; with enemies at 0.4 and 0.7, the one at 0.4 wins.
				float num = 1f;
				float num2 = 3.40282347E+38f;
				Enemy enemy = null;
				Enemy enemy2 = null;
				foreach (Enemy current in enemies.Values)
				{
					float hpPercent = current.HpPercent;
					// Only the distance pick skips this priest; this HP pick does not check for
					// it.
					if (hpPercent < num)
					{
						num = hpPercent;
						enemy2 = current;
					}
					float num3 = Vector3.Distance(this.GetPosition(), current.GetPosition());
					if (current != this && num3 < num2)
					{
						num2 = num3;
						enemy = current;
					}
				}
				// The most damaged enemy wins over the nearest one; the nearest is used only when
				// none is damaged.
				if (enemy2 != null)
				{
					this.mTarget = enemy2;
				}
				else if (enemy != null)
				{
					this.mTarget = enemy;
				}
				else
				{
					this.mTarget = null;
				}
				return this.mTarget;
			}
			// An empty enemy list returns null and leaves mTarget unchanged.
			return null;
		}
		else
		{
			return this.mTarget;
		}
	}
	
	public override void StartIdle()
	{
		this.SetState(Creature.PRIEST_IDLE_STATE, true, EActState.NONE);
	}
	
	public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack || skillType == ESkillType.HealingPulse)
		{
			target.PlaySound(ESoundName.sound_hit_blunt);
		}
	}
}
