/*
 * Ranged attack state for an assistant. It plays whatever animation and skill the inherited mAnim
 * and mSkillType hold, fires the skill's bullet on its trigger frame, and can hide the weapon for
 * part of the animation. Start chooses a help-attack target. Update turns toward the target and
 * fires, and on the local side it chains into the next help-attack state. End decides whether the
 * help attack as a whole is over and shows the weapon again.
 */
using UnityEngine;

public class AssistantBaseRangeAttackState : CreatureState
{
    public AssistantBaseRangeAttackState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)mAnim);
        creature.ResetAttack(mSkillType);
        Assistant assistant = (Assistant)creature;
        // At help-attack index 1 the current target is kept; any other index picks a new
        // help-attack target first.
        if (assistant.GetCurrentHelpAttackIndex() != 1)
        {
            assistant.UpdateHelpAttackTarget();
        }
        LookAtTarget(creature, -1);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        Assistant assistant = (Assistant)creature;
        LookAtTarget(creature, 360f);

        RangeAttackSkill skill = creature.GetSkill(mSkillType) as RangeAttackSkill;

        if (creature.IsSkillTriggered(mSkillType))
        {
            if (null != skill)
            {
                GameScene.GetInstance().AddBullet(skill.BulletInfo, creature, skill);
            }
        }

        // AttackCheckRange.x is the animation time at which the weapon disappears, and .y is the
        // time it reappears.
        if (creature.ShouldHideWeapon)
        {
            if (creature.IsAnimTriggered(skill.AttackCheckRange.x))
            {
                creature.Weapon.renderer.enabled = false;
            }

            if (creature.IsAnimTriggered(skill.AttackCheckRange.y))
            {
                creature.Weapon.renderer.enabled = true;
            }
        }

        if (creature.IsLocal())
        {
            // The switch waits until CurrentAnimTime reaches the skill's ComboStartTime and no act
            // state is queued in NextActState, and only the local side makes it.
            if (assistant.CurrentAnimTime >= skill.ComboStartTime && assistant.NextActState == EActState.NONE)
            {
                CreatureState nextComboState = assistant.GetNextHelpAttackState(this);
                if (null != nextComboState)
                {
                    assistant.SetState(nextComboState);
                }
            }
        }

        UpdateComboEnd(assistant);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, null);
        // Leaving for the next help-attack state keeps the help attack going; any other next state
        // ends it.
        if (creature.IsHelpAttackState() && NextState != ((Assistant)creature).GetNextHelpAttackState(this))
        {
            creature.OnHelpAttackEnd();
        }

        // The renderer is turned back on in case the state ends between the hide time and the show
        // time.
        if (creature.ShouldHideWeapon)
        {
            creature.Weapon.renderer.enabled = true;
        }
    }
}
