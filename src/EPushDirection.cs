/*
 * Push direction modes numbered 0–2, with Forward as the default 0.
 */
using UnityEngine;

public enum EPushDirection
{
	Forward,
	
	Dispersion,
	
	TowardSkill
}
