/*
 * Black hole skill state. Start plays POWER, resets the attack, starts the skill and starts a
 * looping sound. Update drives the skill every frame, and End ends the skill and stops the sound.
 * Each method fetches the skill from the creature again, so they share its state through the
 * creature.
 */
using UnityEngine;

public class BlackHoleAttackState : CreatureState
{
    public BlackHoleAttackState()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.POWER);
        creature.ResetAttack(ESkillType.BlackHole);
        var blackHoleSkill = creature.GetSkill(ESkillType.BlackHole) as BlackHoleSkill;
        blackHoleSkill.Start(creature);
        creature.PlaySoundLoop(ESoundName.sound_darkmagic);
    }

    public override void Update(Creature creature)
    {
        var blackHoleSkill = creature.GetSkill(ESkillType.BlackHole) as BlackHoleSkill;
        blackHoleSkill.Do(creature);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        var blackHoleSkill = creature.GetSkill(ESkillType.BlackHole) as BlackHoleSkill;
        blackHoleSkill.End();
        creature.StopSound(ESoundName.sound_darkmagic);
    }
}
