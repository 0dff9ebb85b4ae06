/*
 * Chooses and installs team-wide passive skills. A creature's role (warrior, ranger or magic)
 * decides which five-skill pool its random team skill is drawn from, and a separate pool supplies
 * random colour skills. sApplyTeamSkill builds a new instance of the named skill with values from
 * the world's TeamSkillConfig for each unit under the assistant's leader, and adds it to that
 * unit's passive skill manager. EaterInheritFoodSkill moves a team skill between serialized
 * assistants when one is fed to another.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public abstract class TeamSkill : PassiveSkill
{
	public TeamSkillColor mTeamSkillColor;

	protected GameUnit owner;

	private static ESkillType[] CloseTeamSkill = new ESkillType[]
	{
		ESkillType.TeamFerocitySkill,
		ESkillType.TeamClosefighterSkill,
		ESkillType.TeamIronBonesSkill,
		ESkillType.TeamStrongSkill,
		ESkillType.TeamThornsSkill
	};

	private static ESkillType[] RangeTeamSkill = new ESkillType[]
	{
		ESkillType.TeamFollowUpSkill,
		ESkillType.TeamEagleEyesSkill,
		ESkillType.TeamQuickSkill,
		ESkillType.TeamMadSkill,
		ESkillType.TeamEnduringSkill
	};

	private static ESkillType[] MagicTeamSkill = new ESkillType[]
	{
		ESkillType.TeamGoldFinderSkill,
		ESkillType.TeamHardSkinSkill,
		ESkillType.TeamSelfconfidentSkill,
		ESkillType.TeamFocusSkill,
		ESkillType.TeamResistenceSkill
	};

	private static ESkillType[] ColorTeamSkill = new ESkillType[]
	{
		ESkillType.TeamVampirismSkill,
		ESkillType.TeamRageSkill,
		ESkillType.TeamStruggleSkill,
		ESkillType.TeamDoubleHitsSkill,
		ESkillType.TeamMasterSkill
	};

	public TeamSkillColor GetSkillColor()
	{
		if (this.SkillType == ESkillType.TeamStrongSkill)
		{
			return TeamSkillColor.RED_WARRIOR;
		}
		return TeamSkillColor.RED_WARRIOR;
	}

	public GameUnit GetOwner()
	{
		return this.owner;
	}

	/// <summary>
	/// The base version accepts every unit; overrides can narrow which units sApplyTeamSkill adds
	/// the skill to.
	/// </summary>
	public virtual bool IsEffectToGameunit(GameUnit gameunit)
	{
		return true;
	}

	public static ESkillType sCreateTeamSkill(Assistant assistant)
	{
		return TeamSkill.sCreateTeamSkill(assistant.CreatureType);
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so each of the five pool entries is
	/// equally likely. Creature types in no role list get TeamSkillNone.
	/// </summary>
	public static ESkillType sCreateTeamSkill(ECreatureType creatureType)
	{
		ESkillType result = ESkillType.TeamSkillNone;
		if (TeamSkill.IsWarrior(creatureType))
		{
			result = TeamSkill.CloseTeamSkill[UnityEngine.Random.Range(0, TeamSkill.CloseTeamSkill.Length)];
		}
		else if (TeamSkill.IsRanger(creatureType))
		{
			result = TeamSkill.RangeTeamSkill[UnityEngine.Random.Range(0, TeamSkill.RangeTeamSkill.Length)];
		}
		else if (TeamSkill.IsMagic(creatureType))
		{
			result = TeamSkill.MagicTeamSkill[UnityEngine.Random.Range(0, TeamSkill.MagicTeamSkill.Length)];
		}
		return result;
	}

	private static bool IsWarrior(ECreatureType type)
	{
		return type == ECreatureType.SOLDIER_ENEMY || type == ECreatureType.SOLDIER_ZOMBIE || type == ECreatureType.SLAYER_ENEMY || type == ECreatureType.SLAYER_ZOMBIE || type == ECreatureType.WARRIOR_ENEMY || type == ECreatureType.WARRIOR_ZOMBIE || type == ECreatureType.ZEALOT_ZOMBIE;
	}

	private static bool IsRanger(ECreatureType type)
	{
		return type == ECreatureType.ARCHER_ENEMY || type == ECreatureType.ARCHER_ZOMBIE || type == ECreatureType.RIFLEMAN_ENENMY || type == ECreatureType.RIFLEMAN_ZOMBIE || type == ECreatureType.JAVELINEER_ENEMY || type == ECreatureType.JAVELINEER_ZOMBIE || type == ECreatureType.POISONSAC_ZOMBIE;
	}

	private static bool IsMagic(ECreatureType type)
	{
		return type == ECreatureType.PRIEST_ENEMY || type == ECreatureType.PRIEST_ZOMBIE || type == ECreatureType.FIREMAGE_ENEMY || type == ECreatureType.FIREMAGE_ZOMBIE || type == ECreatureType.ICEMAGE_ENEMY || type == ECreatureType.ICEMAGE_ZOMBIE || type == ECreatureType.LICH_ZOMBIE;
	}

	/// <summary>
	/// Ignores creature type and draws from the colour pool alone.
	/// </summary>
	public static ESkillType sCreateColorSkill()
	{
		return TeamSkill.ColorTeamSkill[UnityEngine.Random.Range(0, TeamSkill.ColorTeamSkill.Length)];
	}

	/// <summary>
	/// Does nothing for 0 or TeamSkillNone. Otherwise each unit under the assistant's leader gets
	/// its own new instance, unless it already holds this skill from this same assistant. A unit
	/// holding the skill from a different assistant still receives another copy.
	/// </summary>
	public static void sApplyTeamSkill(ESkillType Skill_name, Assistant gameunit)
	{
		TeamSkillConfig teamSkillConfig = GameWorld.GetInstance().CreatureParam.TeamSkillConfig;
		if (Skill_name == (ESkillType)0 || Skill_name == ESkillType.TeamSkillNone)
		{
			return;
		}
		Player leader = gameunit.GetLeader();
		GameUnit[] allUnits = leader.GetAllUnits();
		GameUnit[] array = allUnits;
		for (int i = 0; i < array.Length; i++)
		{
			GameUnit gameUnit = array[i];
			if (!gameUnit.mPassiveSkillManager.IsExist(Skill_name) || !gameUnit.mPassiveSkillManager.HasSameOwner(Skill_name, gameunit))
			{
				TeamSkill teamSkill = null;
				// TeamUnyieldingSkill can be built here even though no random pool contains it. A
				// type with no case leaves teamSkill null, and nothing is added.
				switch (Skill_name)
				{
				case ESkillType.TeamFerocitySkill:
					teamSkill = new TeamFerocitySkill(gameunit, teamSkillConfig.FerocityDamageIncreaseRate);
					break;
				case ESkillType.TeamClosefighterSkill:
					teamSkill = new TeamCloseFighterSkill(gameunit, teamSkillConfig.CloseFighterAttackRate);
					break;
				case ESkillType.TeamStrongSkill:
					teamSkill = new TeamStrongSkill(gameunit, teamSkillConfig.StrongMaxHpRate);
					break;
				case ESkillType.TeamIronBonesSkill:
					teamSkill = new TeamIronBonesSkill(gameunit, teamSkillConfig.IronBonesDefenceRate);
					break;
				case ESkillType.TeamUnyieldingSkill:
					teamSkill = new TeamUnyieldingSkill(gameunit, teamSkillConfig.UnyieldingHpBelowCondition, teamSkillConfig.UnyieldingAttackRate);
					break;
				case ESkillType.TeamMasterSkill:
					teamSkill = new TeamMasterSkill(gameunit, teamSkillConfig.MasterCoolDownRate);
					break;
				case ESkillType.TeamFollowUpSkill:
					teamSkill = new TeamFollowUpSkill(gameunit, teamSkillConfig.FollowUpTime, teamSkillConfig.FollowUpAttackRate, teamSkillConfig.FollowUpChance);
					break;
				case ESkillType.TeamEagleEyesSkill:
					teamSkill = new TeamEagleEyesSkill(gameunit, teamSkillConfig.EagleEyesAttackRate);
					break;
				case ESkillType.TeamQuickSkill:
					teamSkill = new TeamQuickSkill(gameunit, teamSkillConfig.QuickMoveSpeedRate, teamSkillConfig.QuickAttackSpeedRate);
					break;
				case ESkillType.TeamMadSkill:
					teamSkill = new TeamMadSkill(gameunit, teamSkillConfig.MadCritIncreaseRate);
					break;
				case ESkillType.TeamEnduringSkill:
					teamSkill = new TeamEnduringSkill(gameunit, teamSkillConfig.EnduringChainTimeRate);
					break;
				case ESkillType.TeamGoldFinderSkill:
					teamSkill = new TeamGoldFinderSkill(gameunit, teamSkillConfig.GoldFinderRate);
					break;
				case ESkillType.TeamHardSkinSkill:
					teamSkill = new TeamHardSkinSkill(gameunit, teamSkillConfig.HardSkinDefenceRate);
					break;
				case ESkillType.TeamSelfconfidentSkill:
					teamSkill = new TeamSelfconfidentSkill(gameunit, teamSkillConfig.SelfConfidentHpAboveCondition, teamSkillConfig.SelfConfidentAttackPowerRate);
					break;
				case ESkillType.TeamFocusSkill:
					teamSkill = new TeamFocusSkill(gameunit, teamSkillConfig.FocusDamageIncreaseRate);
					break;
				case ESkillType.TeamResistenceSkill:
					teamSkill = new TeamResistenceSkill(gameunit, teamSkillConfig.ResistenceTimeRate);
					break;
				case ESkillType.TeamVampirismSkill:
					teamSkill = new TeamVampirismSkill(gameunit, teamSkillConfig.VampirismHealRate);
					break;
				case ESkillType.TeamRageSkill:
					teamSkill = new TeamRageSkill(gameunit, teamSkillConfig.RageCriticalPowerUp);
					break;
				case ESkillType.TeamStruggleSkill:
					teamSkill = new TeamStruggleSkill(gameunit, teamSkillConfig.StruggleCd, teamSkillConfig.StruggleTime);
					break;
				case ESkillType.TeamThornsSkill:
					teamSkill = new TeamThornsSkill(gameunit, teamSkillConfig.ThornsReturnPercent);
					break;
				case ESkillType.TeamDoubleHitsSkill:
					teamSkill = new TeamDoubleHitsSkill(gameunit, teamSkillConfig.DoubleHitRate);
					break;
				}
				if (teamSkill != null)
				{
					if (teamSkill.IsEffectToGameunit(gameUnit))
					{
						gameUnit.mPassiveSkillManager.AddSkill(teamSkill);
					}
				}
			}
		}
	}

	/// <summary>
	/// The eater takes the food's team skill only when it has none of its own; an existing skill is
	/// kept, and a food without a skill changes nothing.
	/// </summary>
	public static void EaterInheritFoodSkill(SerializedAssistant eater, SerializedAssistant food)
	{
		if (food.mTeamSkill == 0)
		{
			return;
		}
		if (eater.mTeamSkill == 0)
		{
			eater.mTeamSkill = food.mTeamSkill;
			return;
		}
	}
}
