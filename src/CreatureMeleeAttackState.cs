/*
 * Runs a generic melee attack for the skill in mSkillType. The attack is reset on entry, and
 * DoAttack runs on every update while the creature turns up to 20 degrees toward the target. It
 * goes idle once past 0.9, and OnMeleeAttackEnd runs after the shared cleanup.
 */
using UnityEngine;

public class CreatureMeleeAttackState : CreatureState
{
    public CreatureMeleeAttackState()
        :base()
    {
        IsAttackState = true;
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim(creature.GetMeleeAttackAnim());
        creature.ResetAttack(mSkillType);

        creature.OnMeleeAttack();
    }
    public override void Update(Creature creature)
    {
        creature.DoAttack(mSkillType);
        LookAtTarget(creature, 20);

        if (creature.IsNewState == false && creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.OnMeleeAttackEnd();
    }
}
