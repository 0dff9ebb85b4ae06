using UnityEngine;

/// <summary>
/// forward is 0, the default.
/// </summary>
public enum EMoveDirection
{
	forward,//前
	back,//后
	left,//左
	right//右
};
