/*
 * Recovery phase of the rush attack: it plays its animation and keeps turning toward the target at
 * State3RotateSpeed, without moving or attacking.
 */
using UnityEngine;

public class RushAttackState3 : CreatureState
{
    public RushAttackState3()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A18_skill9);
    }

    public override void Update(Creature creature)
    {
        if (creature.Target != null)
        {
            RushSkill skill = creature.GetSkill(ESkillType.RushAttack) as RushSkill;
            creature.TurnTo(creature.Target.GetPosition(), skill.State3RotateSpeed, 1);
        }
    }
}
