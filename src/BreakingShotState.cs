/*
 * Breaking shot skill state. After the base skill-state start it plays POWER. Each Update then
 * turns toward the target, fires the skill's bullet on the trigger frame, and finishes the skill
 * state once CurrentAnimTime passes 0.9.
 */
using UnityEngine;

public class BreakingShotState : CreatureSkillAttackState
{

    public BreakingShotState()
    {

    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim((int)ECreatureAnim.POWER);
        creature.ResetAttack(ESkillType.BreakingShot);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        LookAtTarget(creature, Creature.CreatureSkillAttackRotateSpeed);

        if (creature.IsSkillTriggered(ESkillType.BreakingShot))
        {
            BreakingShot skill = creature.GetSkill(ESkillType.BreakingShot) as BreakingShot;
            if (null != skill)
            {
                GameScene.GetInstance().AddBullet(skill.BulletInfo, creature, skill);
            }
            // The looping sound is given the bullet's lifetime as its duration.
            creature.PlaySoundLoop(ESoundName.sound_archer_skill, skill.BulletInfo.BulletLife);
        }

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
