/*
 * Holds serializable summon mithril counts and two rate arrays.
 */
using System;
using UnityEngine;

[Serializable]
public class SummonParameter
{
	public int NormalMithril;

	public int SuperMithril;

	/// <summary>
	/// Both arrays start with six zero entries.
	/// </summary>
	public float[] Normal = new float[6];

	public float[] Super = new float[6];
}
