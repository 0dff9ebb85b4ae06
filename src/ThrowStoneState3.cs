/*
 * Release phase of the stone throw. When the skill trigger fires, a bullet built from the skill's
 * BulletInfo is added to the scene and aimed at the TargetPosition stored during aiming. The
 * bullet is kept in the creature's Bullet field and the held weapon is hidden. The state finishes
 * near the end of the animation, and End hides the weapon again on any exit.
 */
using UnityEngine;

public class ThrowStoneState3 : CreatureState
{
    public ThrowStoneState3()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A15_skill6);
    }

    public override void Update(Creature creature)
    {
        var skill = creature.GetSkill(ESkillType.ThrowStoneAttack) as ThrowStoneSkill;

        if (creature.IsSkillTriggered(ESkillType.ThrowStoneAttack) && skill != null)
        {
            BulletInfo bulletInfo;
            bulletInfo = new BulletInfo();
            bulletInfo.gunElement = skill.BulletInfo;
            bulletInfo.owner = creature;
            bulletInfo.skill = skill;
            bulletInfo.useTargetPosition = true;
            bulletInfo.targetPosition = creature.TargetPosition;
            creature.Bullet = GameScene.GetInstance().AddBullet(bulletInfo);
            creature.Weapon.renderer.enabled = false;
        }

        if (!creature.IsNewState && creature.CurrentAnimTime >= 0.9f)
        {
            creature.OnSkillStateFinish(this);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.Weapon.renderer.enabled = false;
    }
}
