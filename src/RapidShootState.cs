/*
 * A skill attack state with no overrides, so it inherits all behaviour.
 */
using UnityEngine;

public class RapidShootState : CreatureSkillAttackState
{
    public RapidShootState()
    {
    }
}
