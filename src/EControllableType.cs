using UnityEngine;

/// <summary>
/// Separates controllable objects that are summoned from ones that are protected.
/// </summary>
public enum EControllableType
{
	/// <summary> 用于召唤的可操作物体 </summary>
	SUMMONED,
	
	/// <summary> 用于保护的可操作物体 </summary>
	PROTECTED,
}
