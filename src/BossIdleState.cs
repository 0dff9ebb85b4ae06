/*
 * Keeps a boss idle and hittable while it turns toward its current target; it makes no attack
 * decisions itself.
 */
using UnityEngine;

public class BossIdleState : CreatureState
{
	public BossIdleState()
        :base()
    {
    }
	public override void Start(Creature creature)
    {
        creature.isCanBeHit = true;
        creature.PlayAnim((int)ECreatureAnim.IDLE);
        creature.GetTarget(true);

        creature.BeginIdle();
    }
    public override void Update(Creature creature)
    {
        GameUnit targetGameUnit = creature.GetTarget(false);
        if(targetGameUnit!= null)
        {
            // The turn uses the idle rotate speed and the seconds elapsed since the state began.
            creature.TurnTo(targetGameUnit.GetPosition(), 
                            creature.GetParam(EParamName.IDLE_ROTATE_SPEED), 
                            Time.time - creature.StateStartTime);
        }
    }
}
