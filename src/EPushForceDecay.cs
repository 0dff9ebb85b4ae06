/*
 * Two decay choices for push force: Lerp is 0 and Linear is 1.
 */
using UnityEngine;

public enum EPushForceDecay
{
	Lerp,
	
	Linear
}
