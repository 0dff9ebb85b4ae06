/*
 * Runs the looping middle phase of the whirlwind blade skill. Start plays the animation, attaches
 * an effect to the creature, resets the WhirlWindBlade attack and starts a looping sound. Update
 * keeps the creature facing and attacking every frame, and assistants with a target also
 * auto-target it. Once Duration has passed it moves to ASSISTANT_WHIRLWIND_BLADE_STATE3, and End
 * stops the sound that Start began.
 */
using UnityEngine;

public class AssistantWhirlWindBladeState2 : CreatureSkillAttackState
{
    public AssistantWhirlWindBladeState2()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim((int)ECreatureAnim.WHIRLWIND_BLADE2);

        var vfx_zomsolider_whirlwind_01 =
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zomsolider_whirlwind_01",
                                                  creature.GetTransform(),
                                                  Vector3.up,
                                                  creature.GetTransform().forward, 5, true, true);
        creature.AddVFXObject(vfx_zomsolider_whirlwind_01);

        creature.ResetAttack(ESkillType.WhirlWindBlade);

        creature.PlaySoundLoop(ESoundName.sound_knight_spinattack, -1, 1);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        var skill = creature.GetSkill(ESkillType.WhirlWindBlade) as WhirlWindBladeSkill;

        if (target != null)
        {
            if (creature.GameUnitType == EGameUnitType.ASSISTANT)
            {
                ((Assistant)creature).DoAutoTarget(target,
                                    ESkillType.WhirlWindBlade, false);
            }
        }

        LookAtTarget(creature, 60);
        creature.DoAttack(ESkillType.WhirlWindBlade);

        // The exit is timed, not tied to the animation: with Duration 3 and StateStartTime 10, the
        // switch happens on the first frame where Time.time exceeds 13, however many animation
        // loops have played.
        if (Time.time - creature.StateStartTime > skill.Duration)
        {
            creature.SetState(Creature.ASSISTANT_WHIRLWIND_BLADE_STATE3, true, EActState.NONE);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.StopSound(ESoundName.sound_knight_spinattack);
    }
}
