/*
 * Fires the range skill in mSkillType. The animation plays, the creature keeps facing its target,
 * and a bullet is added on the skill's trigger frame. Creatures that hide their weapon hide it and
 * show it again at two points of the animation.
 */
using UnityEngine;

public class CreatureRangeAttackState : CreatureState
{
    public CreatureRangeAttackState()
        :base()
    {
        IsAttackState = true;
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim(creature.GetRangeAttackAnim());
        creature.ResetAttack(mSkillType);
    }
    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        LookAtTarget(creature);

        RangeAttackSkill skill = creature.GetSkill(mSkillType) as RangeAttackSkill;

        if (creature.IsSkillTriggered(mSkillType) && skill != null)
        {
            GameScene.GetInstance().AddBullet(skill.BulletInfo, creature, skill);
        }

        

        // The weapon is hidden and shown only when the skill was found.
        if (creature.ShouldHideWeapon && skill != null)
        {
            // The x and y of AttackCheckRange are the animation points where the weapon is hidden
            // and then shown.
            if (creature.IsAnimTriggered(skill.AttackCheckRange.x))
            {
                creature.Weapon.renderer.enabled = false;
            }

            if (creature.IsAnimTriggered(skill.AttackCheckRange.y))
            {
                creature.Weapon.renderer.enabled = true;
            }
        }

        if (creature.IsNewState == false && creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
            return;
        }

    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        // Shows the weapon again in case the state ends between those two points.
        if (creature.ShouldHideWeapon)
        {
            creature.Weapon.renderer.enabled = true;
        }
    }
}
