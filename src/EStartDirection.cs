/*
 * Two start orientation options, with SAME_WITH_PARENT at 0 as the default.
 */
using UnityEngine;

public enum EStartDirection
{
	SAME_WITH_PARENT,
	LOOK_AT_TARGET
}
