/*
 * Each time the skill trigger fires, SwordBlastSkill.Start runs with the creature. Only the local
 * copy turns toward the target. The state never calls DoAttack itself and finishes past 90 percent
 * of the animation.
 */
using UnityEngine;

public class SwordBlastState : CreatureSkillAttackState
{
    public SwordBlastState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.SwordBlast);
    }

    public override void Update(Creature creature)
    {
        var skill = creature.GetSkill(ESkillType.SwordBlast) as SwordBlastSkill;

        if (creature.IsSkillTriggered(ESkillType.SwordBlast))
        {
            skill.Start(creature);
        }

        if (creature.IsLocal())
        {
            LookAtTarget(creature, -1);
        }

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
