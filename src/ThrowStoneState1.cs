/*
 * First phase of the stone throw. It plays its animation, shows the weapon renderer at
 * StoneAppearTimeInState1, and moves to THROW_ATTACK2_STATE near the end of the animation. End
 * hides the weapon unless the throw goes on to the second phase, so an interrupted throw leaves no
 * stone shown.
 */
using UnityEngine;

public class ThrowStoneState1 : CreatureState
{
    public ThrowStoneState1()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A13_skill4);
    }

    public override void Update(Creature creature)
    {
        LookAtTarget(creature, -1);

        var skill = creature.GetSkill(ESkillType.ThrowStoneAttack) as ThrowStoneSkill;

        if (creature.IsAnimTriggered(skill.StoneAppearTimeInState1)) //  武器显示
        {
            creature.Weapon.renderer.enabled = true;
        }

        if (!creature.IsNewState && creature.CurrentAnimTime >= 0.9f)
        {
            creature.SetState(Creature.THROW_ATTACK2_STATE, true, EActState.NONE);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        if (NextState != Creature.THROW_ATTACK2_STATE)
        {
            creature.Weapon.renderer.enabled = false;
        }
    }
}
