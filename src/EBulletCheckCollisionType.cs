/*
 * Collision-check choices numbered 0–3, with NONE at 0 as the default value.
 */
using UnityEngine;

public enum EBulletCheckCollisionType
{
	NONE,
	
	PLAYER,
	
	ENEMY,
	
	PLAYER_ENEMY,
}
