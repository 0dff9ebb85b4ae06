/*
 * Aiming phase of the stone throw. Start takes a target, stores its position in TargetPosition and
 * shows the Mark there. Update turns toward the stored point and drags it after the target at
 * MarkMoveSpeed, so the throw aims at the mark, not the target itself. End hides the mark, and
 * also hides the weapon unless the throw goes on.
 */
using UnityEngine;

public class ThrowStoneState2 : CreatureState
{
    public ThrowStoneState2()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A14_skill5);
        creature.ResetAttack(ESkillType.ThrowStoneAttack);

        creature.GetTarget(true);

        if (creature.Target != null)
        {
            creature.TargetPosition = creature.Target.GetPosition();
            creature.Mark.SetActive(true);
            creature.Mark.transform.position = creature.TargetPosition;
        }
    }

    public override void Update(Creature creature)
    {
        var skill = creature.GetSkill(ESkillType.ThrowStoneAttack) as ThrowStoneSkill;

        if (creature.Target != null)
        {
            creature.TurnTo(creature.TargetPosition, skill.AutoTargetSpeed, 1);
            creature.TargetPosition = Vector3.MoveTowards(creature.TargetPosition,
                                                          creature.Target.GetPosition(),
                                                          skill.MarkMoveSpeed*Time.deltaTime);
            creature.Mark.transform.position = creature.TargetPosition;
        }

        // With MarkMoveTime 1.5 and StateStartTime 20, the switch happens on the first frame past
        // 21.5.
        if (!creature.IsNewState && Time.time - creature.StateStartTime > skill.MarkMoveTime)
        {
            creature.SetState(Creature.THROW_ATTACK3_STATE, true, EActState.NONE);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.Mark.SetActive(false);

        if (NextState != Creature.THROW_ATTACK3_STATE)
        {
            creature.Weapon.renderer.enabled = false;
        }
    }
}
