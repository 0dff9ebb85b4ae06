/*
 * Chases the current target toward its attack point until an attack starts or the target is in
 * normal skill range, then goes idle. Only the local copy steers. Chain and help-attack chases
 * switch physics off on entry, and End turns it back on and decides whether the chain or help
 * attack carries on.
 */
using UnityEngine;

public class CreatureCatchState : CreatureState
{
    public CreatureCatchState()
        : base()
    {
    }
	public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.MOVE);

        // Non-enemies raise dust as they start running.
        if (creature.GameUnitType != EGameUnitType.ENEMY)
		{
			VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust_particle", creature.GetTransform(), Vector3.up, 
			                                                       creature.GetTransform().forward, 0.8f, true);
		}

        if (creature.GetActState() == EActState.CHAIN || creature.IsHelpAttackState())
        {
            creature.SetPhysicsEnable(false);
        }

        creature.BeginCatch();
    }
    public override void Update(Creature creature)
    {
        if (creature.IsLocal() == false)
        {
            return;
        }

        GameUnit target = creature.GetTarget(false);
        // Losing the target sends the creature to idle, except on the state's first update.
        if (target == null)
        {
            if (creature.IsNewState == false)
            {
                creature.StartIdle();
            }
            return;
        }

        Vector3 targetPos = target.GetPosition();
        targetPos = creature.GetAttackPoint(targetPos);

        creature.SeekMove(targetPos);

        if (creature.IsNewState == false)
        {
            // An attack is tried only after the attack interval has run out; a failed try falls
            // through to the range check.
            if (creature.IsAttackIntervalTimeOut() && creature.TryStartAttack())
            {
                return;
            }

            if (creature.InNormalSkillRange())
            {
                creature.StartIdle();
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        if (creature.GetActState() == EActState.CHAIN)
        {
            Assistant assist = creature as Assistant;

            creature.SetPhysicsEnable(true);

            // The act state stays CHAIN only if the next state is the assistant's chain state; any
            // other exit returns it to NORMAL.
            if (NextState != assist.ChainState)
            {
                creature.SetActState(EActState.NORMAL);
            }
            
        }
        else if (creature.IsHelpAttackState())
        {
            creature.SetPhysicsEnable(true);
            Assistant assist = creature as Assistant;

            // The help attack survives only when moving into the help attack skill's state or the
            // chain state.
            if (NextState != assist.HelpAttackSkill.mCreatureState
                && NextState != assist.ChainState)
            {
                assist.OnHelpAttackEnd();
            }
        }
    }
}
