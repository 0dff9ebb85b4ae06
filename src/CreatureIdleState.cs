/*
 * Idles a creature and makes its attack decisions. When the attack interval has run out, the local
 * copy picks a skill and tries to attack. If that fails it stays put when already in normal skill
 * range, or chases within detect range. Between attacks, a ranged enemy that is too close backs
 * off.
 */
using UnityEngine;

public class CreatureIdleState : CreatureState
{
    public CreatureIdleState()
        : base()
    {
    }
	public override void Start(Creature creature)
    {
        creature.isCanBeHit = true;
        creature.PlayAnim((int)ECreatureAnim.IDLE);
        // Refreshing the target on entry gives Update a current target to face.
        creature.GetTarget(true);

        creature.BeginIdle();
    }
    public override void Update(Creature creature)
    {
        GameUnit target = creature.GetTarget(false);
        if (target != null)
        {
            LookAtTarget(creature, 360);

            if (creature.IsLocal() && creature.IsNewState == false)
            {
                float targetDist = Vector3.Distance(creature.GetPosition(), target.GetPosition());
                if (creature.IsAttackIntervalTimeOut())
                {
                    creature.ChooseAttackSkill();

                    if (creature.TryStartAttack())
                    {
                    }
                    else if (creature.InNormalSkillRange())
                    {
                    }
                    else if (targetDist < creature.GetParam(EParamName.DETECT_RANGE))
                    {
                        creature.StartCatch();
                    }
                }
                else if (creature.IsRangerEnemy() &&
                  targetDist < creature.GetParam(EParamName.ATTACK_RANGE) - CreatureKeepDistanceState.DistanceRangeStart)
                {
                    // Backs off when nearer than attack range minus DistanceRangeStart; an attack
                    // range of 10 means closer than 7.
                    creature.StartKeepDistance();
                }
            }
        }
        
    }
}
