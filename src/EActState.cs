using UnityEngine;

/// <summary>
/// 玩家战斗状态.
/// </summary>
public enum EActState
{
	/// <summary> 空状态. </summary>
	NONE,
	
	/// <summary> 普通模式. </summary>
	NORMAL,
	
	/// <summary> 集火模式. 攻击自动索定的目标. </summary>
	FOCUS_ATTACK,
	
	/// <summary> 连连看模式. </summary>
	CHAIN,
	
	/// <summary> 出战某个队员协助攻击. </summary>
	TO_HELP_ATTACK,
	
	/// <summary> 出战某个队员协助攻击某个位置. </summary>
	TO_HELP_ATTACK_POSITION,
	
	/// <summary> 出战小队协助攻击. </summary>
	HELP_ATTACK,
	
	/// <summary> 出战小队协助攻击某个位置. </summary>
	HELP_ATTACK_POSITION,
	
	/// <summary> 攻击一个单位的技能. </summary>
	SKILL_ATTACK,
	
	/// <summary> 攻击一个位置的技能. </summary>
	SKILL_ATTACK_POSITION,
	
	/// <summary>全体协助攻击 </summary>
	ALL_ATTACK,
};
