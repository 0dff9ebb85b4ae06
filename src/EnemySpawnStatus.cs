/*
 * Spawn stages numbered 0–3, with INACTIVE at 0 as the default value.
 */
using UnityEngine;

public enum EnemySpawnStatus
{
	INACTIVE,
	
	ACTIVE,
	
	CLOSE,

	OVER
};
