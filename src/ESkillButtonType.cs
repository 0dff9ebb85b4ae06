/*
 * Button identifiers numbered 0–12, with SKILL1 first and QUIT last.
 */
using UnityEngine;

public enum ESkillButtonType
{
	SKILL1,
	SKILL2,
	SKILL3,
	SKILL_CHAIN,
	CHANGE_WEAPON,
	USE_PROPS,
	RESTART,
	ASSISTANT1,
	ASSISTANT2,
	REVIVE,
	PAUSE,
	CONTINUE,
	QUIT
}
