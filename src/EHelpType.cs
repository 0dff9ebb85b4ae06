/*
 * Two help placements: OUT_SIDE is 0 and IN_SIDE is 1.
 */
using UnityEngine;

public enum EHelpType
{
	OUT_SIDE, IN_SIDE,
}
