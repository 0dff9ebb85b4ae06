/*
 * Bullet states numbered 0–3, where Active is 0 and so is the default.
 */
using UnityEngine;

public enum EBulletState
{
	Active,
	
	Active_Pass_target,
	
	Inactive,
	
	Dead
};
