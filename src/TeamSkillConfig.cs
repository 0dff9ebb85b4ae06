/*
 * Tuning values for team skills, marked Serializable. sApplyTeamSkill reads them from the world's
 * creature parameters and passes the matching fields to each team skill's constructor. Rates and
 * conditions are stored as floats; the tree point fields sit alongside them.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class TeamSkillConfig
{
	public int DefaultTreePoint;

	public Cost ClearTreePoinNeed;

	public float FeedGetColorTeamRate;

	public float FerocityDamageIncreaseRate;

	public float UnyieldingHpBelowCondition;

	public float UnyieldingAttackRate;

	public float CloseFighterAttackRate;

	public float IronBonesDefenceRate;

	public float StrongMaxHpRate;

	public float MasterCoolDownRate;

	public float FollowUpTime;

	public float FollowUpAttackRate;

	public float EagleEyesAttackRate;

	public float QuickMoveSpeedRate;

	public float QuickAttackSpeedRate;

	public float MadCritIncreaseRate;

	public float EnduringChainTimeRate;

	public float GoldFinderRate;

	public float HardSkinDefenceRate;

	public float SelfConfidentHpAboveCondition;

	public float SelfConfidentAttackPowerRate;

	public float FocusDamageIncreaseRate;

	public float ResistenceTimeRate;

	public float DoubleHitRate;

	public float VampirismHealRate;

	public float RageCriticalPowerUp;

	public float StruggleCd;

	public float StruggleTime;

	public float ThornsReturnPercent;

	/// <summary>
	/// Starts at 1 unless loaded data sets it, and is passed as the chance argument when
	/// TeamFollowUpSkill is built.
	/// </summary>
	public float FollowUpChance = 1f;
}
