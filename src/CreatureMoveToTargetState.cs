/*
 * Moves the local creature toward TargetPosition after refreshing its target on each update. On
 * entry it becomes unhittable, is put on the NO_COLLIDE layer with gravity off, and non-enemies
 * raise dust. End makes it hittable again.
 */
using UnityEngine;

public class CreatureMoveToTargetState : CreatureState
{
    public CreatureMoveToTargetState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);
		
		if (creature.GameUnitType != EGameUnitType.ENEMY)
		{
			VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust_particle", creature.GetTransform(), Vector3.up, 
			                                                       creature.GetTransform().forward, 0.8f, true);
		}

        creature.isCanBeHit = false;
        creature.GetObject().layer = PhysicsLayer.NO_COLLIDE;
        creature.mIsUseGravity = false;
    }
    public override void Update(Creature creature)
    {
        if (creature.IsLocal() == false)
        {
            return;
        }

        creature.GetTarget(false);

        creature.MoveToward(creature.TargetPosition);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.isCanBeHit = true;
    }
}
