using UnityEngine;

/// <summary>
/// ALIVE is the last value, 2. Its own comment describes a not-yet-born or collecting state.
/// </summary>
public enum EAssistantSlotState
{
	/// <summary> 没状态。 </summary>
	NONE,
	
	/// <summary> 人物处于死亡状态. </summary>
	IN_DEAD,

	/// <summary> 人物处于收集状态. 还未出生或重生。 </summary>
	ALIVE,
};
