/*
 * A range attack skill that adds nothing to RangeAttackSkill.
 */
using UnityEngine;

public class BreakingShot : RangeAttackSkill
{
}
