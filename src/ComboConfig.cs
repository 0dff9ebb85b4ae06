/*
 * Holds serializable float settings for how combo slots grow, cap and decay, and for combo timing.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboConfig
{
	public float ComboSlotIncreaseEveryHit;

	public float ComboSlotIncreaseEveryFloatingHit;

	public float ComboSlotIncreaseMax;

	public float ComboSlotIncreaseEveryHitFloatingEnemyBySkill;

	public float ComboSlotMax;

	public float ComboSlotDecreaseTime;

	public float ComboSlotDecreaseSpeed;

	public float ComboInterval;

	public ComboConfig()
	{
		// ComboInterval defaults to 2 here, while the other fields keep their zero defaults.
		ComboInterval = 2f;
	}
}
