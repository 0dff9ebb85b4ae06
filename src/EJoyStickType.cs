using UnityEngine;

/// <summary>
/// 操纵杆类型.
/// </summary>
public enum EJoyStickType
{
	/// <summary>
	/// LeftStick is 0 and RightStick is 1.
	/// </summary>
	LeftStick, RightStick
};
