/*
 * Holds serializable drop chances and amounts for health items, money, ore, potions, summon stones
 * and elite enemies.
 */
using System;
using UnityEngine;

[Serializable]
public class LootRate
{
	public float HealthBottleRate;

	public float HealthBottleHpAmount;

	public float HealthRuneRate;

	public float HealthRuneHpAmount;

	public float Money;

	public int MoneyAmountLevel1;

	public int MoneyIncreaseEveryLevel;

	public float OreRate;

	public int OreAmountLevel1;

	public int OreIncreaseEveryLevel;

	/// <summary>
	/// Starts as null, so it must be assigned before any indexing.
	/// </summary>
	public float[] ConvertionPotionRate;

	public float SummonStoneMinusRate;

	public int SummonStoneMustDropMin;

	public int SummonStoneMustDropMax;

	public int Divid;

	public float EliteZombieRate;

	/// <summary>
	/// Divid starts at 1 and EliteZombieRate at 0.5, while the remaining fields start at zero or
	/// null.
	/// </summary>
	public LootRate()
	{
		Divid = 1;
		EliteZombieRate = 0.5f;
	}
}
