/*
 * Backs a ranged creature away from its target until it reaches the end of the keep-distance band.
 * It leaves for an attack or a chase when the attack interval runs out.
 */
using UnityEngine;

public class CreatureKeepDistanceState : CreatureState
{
    public CreatureKeepDistanceState()
        : base()
    {
    }

    /// <summary>
    /// The start and end margins below attack range form a band so the creature does not flip
    /// between states at one distance. With attack range 10, the retreat begins under 7 and stops
    /// at 8 or more.
    /// </summary>
    public static float DistanceRangeStart = 3;
    public static float DistanceRangeEnd = 2;

    public override void Start(Creature creature)
    {
        creature.GetTarget(true);
        creature.PlayAnim((int)ECreatureAnim.MOVE);

        
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        if (target != null)
        {
            float targetDist = Vector3.Distance(creature.GetPosition(), target.GetPosition());
            if (creature.IsAttackIntervalTimeOut())
            {
                creature.ChooseAttackSkill();

                if (creature.TryStartAttack())
                {
                    return;
                }
                else if (targetDist < creature.GetParam(EParamName.DETECT_RANGE))
                {
                    creature.StartCatch();
                    return;
                }
            }

            if (targetDist < creature.GetParam(EParamName.ATTACK_RANGE) - DistanceRangeEnd)
            {
                Vector3 dir = creature.GetPosition() - target.GetPosition();

                // The direction from the target to the creature, added to the creature's own
                // position, gives a point directly away from the target.
                creature.MoveToward(dir + creature.GetPosition());
            }
            else
            {
                creature.StartIdle();
            }
        }
        else
        {
            creature.StartIdle();
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
    }

}
