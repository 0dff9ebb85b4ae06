/*
 * Skill-attack state with no overrides beyond its empty constructor.
 */
using UnityEngine;

public class MultiSprayState : CreatureSkillAttackState {
	public MultiSprayState()
	{
		
	}
}
