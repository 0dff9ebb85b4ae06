/*
 * Groups serializable starting currencies, slot limits and the cost objects for slots, upgrades,
 * continues and revives.
 */
using System;
using UnityEngine;

[Serializable]
public class MoneyBase
{
	public int baseCoinNum;

	public int baseMithirlNum;

	public int baseSlotsNum;

	public int SlotsLimit;

	public Cost SlotsPrice;

	public UpgradeNeed MoneyUpgradeNeed;

	public ContinueCost continueCost;

	public AssistantReviveCost assistantReviveCost;
}
