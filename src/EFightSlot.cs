/*
 * Two fight slot identifiers, numbered 0 and 1.
 */
using UnityEngine;

public enum EFightSlot
{
	EFightSlot_1,
	EFightSlot_2,
}
