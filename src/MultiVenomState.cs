/*
 * Skill-attack state with no overrides beyond its empty constructor.
 */
using UnityEngine;

public class MultiVenomState : CreatureSkillAttackState {
	public MultiVenomState()
	{
		
	}
}
