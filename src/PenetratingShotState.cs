/*
 * Penetrating shot skill state that fires the skill's bullet Times times, replaying the POWER
 * animation between shots. Start creates a charge effect on the archer's left-hand bone, zeroes
 * the shot counter and snaps to the target. Update fires on each trigger frame and finishes once
 * the last shot is out and CurrentAnimTime passes 0.9.
 */
using UnityEngine;

public class PenetratingShotState : CreatureSkillAttackState
{
    public PenetratingShotState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim((int)ECreatureAnim.POWER);
        creature.ResetAttack(ESkillType.PenetratingShot);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Arrow_PowerShot02",
                                              creature.GetTransform().FindChild(BoneName.ArcherLeftHand),
                                              Vector3.zero, 
                                              creature.GetTransform().forward, 5f, 
                                              true, false);
        PenetratingShotSkill skill = creature.GetSkill(ESkillType.PenetratingShot) as PenetratingShotSkill;
        // CurrentTime counts the shots fired in this cast, not elapsed time.
        skill.CurrentTime = 0;
        LookAtTarget(creature, -1f);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        LookAtTarget(creature, Creature.CreatureSkillAttackRotateSpeed);

        PenetratingShotSkill skill = creature.GetSkill(ESkillType.PenetratingShot) as PenetratingShotSkill;
        if (creature.IsSkillTriggered(ESkillType.PenetratingShot))
        {
            if (null != skill)
            {
                GameScene.GetInstance().AddBullet(skill.BulletInfo, creature, skill);
            }
            creature.PlaySoundLoop(ESoundName.sound_archer_skill, skill.BulletInfo.BulletLife);
            skill.CurrentTime++;
        }

        // With Times 3, the animation restarts after shots 1 and 2 once it passes
        // TimeStartNextAttack; after shot 3 it runs on to the finish check.
        if (creature.CurrentAnimTime > skill.TimeStartNextAttack && skill.CurrentTime < skill.Times)
        {
            creature.PlayAnim((int)ECreatureAnim.POWER);
        }

        // Requiring every shot to be fired keeps the state from finishing between shots.
        if (creature.CurrentAnimTime > 0.9 && skill.CurrentTime >= skill.Times)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
