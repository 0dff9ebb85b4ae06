using UnityEngine;

/// <summary>
/// None is last, 3, so a default-initialised bullet starts in Up, not None.
/// </summary>
public enum EBulletMoveState
{
	/// <summary>
	/// The up.
	/// 朝上直飞
	/// </summary>
	Up,
	
	/// <summary>
	/// The aim.
	/// 瞄准目标直飞
	/// </summary>
	Aim,
	
	/// <summary>
	/// The parabola.
	/// 抛物线飞行
	/// </summary>
	Parabola,
	
	None
};
