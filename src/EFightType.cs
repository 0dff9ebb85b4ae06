/*
 * Attack styles with explicit codes 0–10 and one implicit member after them.
 */
using UnityEngine;

/// <summary>
/// 出战队员协助攻击的攻击方式类型.
/// </summary>
[System.Serializable]
public enum EFightType
{
	EATTACK_ONE = 0,
	EATTACK_TWO = 1,
	EATTACK_THREE = 2,
	EATTACK_FOUR = 3,
    EATTACK_INSPIRE = 4,
    EATTACK_ALLATTACK = 5,
    EATTACK_BERSERKER = 6,
    EATTACK_SPEAR=7,
    EATTACK_SPEAR02=8,
    EATTACK_SPEAR03=9,
    EATTACK_GUN = 10,

	/// <summary>
	/// Implicitly 11, one past EATTACK_GUN = 10.
	/// </summary>
	EATTACK_Huge_ONE,
};
