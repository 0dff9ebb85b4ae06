/*
 * Holds serializable float settings for knocking a target airborne, its fall and its lying time.
 */
using System;
using UnityEngine;

[Serializable]
public class FightFloating
{
	public float Up;

	public float TimeBeHit;

	public float TimeInTop;

	public float Gravity;

	public float LyingTime;

	/// <summary>
	/// Being private and unmarked, Unity's serializer skips it, so only SetBeginSpeed sets it.
	/// </summary>
	private float BeginSpeed;

	public float GetBeginSpeed()
	{
		return BeginSpeed;
	}

	public void SetBeginSpeed(float a)
	{
		BeginSpeed = a;
	}
}
