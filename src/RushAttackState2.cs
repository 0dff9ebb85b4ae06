/*
 * Charge phase of the rush attack. Start sets base move speed to the skill's Speed, can attach an
 * effect and a looping sound, and turns physics off for skills that ignore collision. Update
 * steers toward the target at State2AutoRotateSpeed, moves forward and calls DoAttack. End undoes
 * these changes: it restores MOVE_SPEED, stops the sound and enables physics again.
 */
using UnityEngine;

public class RushAttackState2 : CreatureState
{
    public RushAttackState2()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A17_skill8);
        creature.ResetAttack(ESkillType.RushAttack);

        RushSkill skill = creature.GetSkill(ESkillType.RushAttack) as RushSkill;

        if (skill.VFXName != null)
        {
            GameObject vfx = VFXManager.GetInstance().CreateObject(skill.VFXName,
                                                   creature.GetTransform(),
                                                   Vector3.up * 2,
                                                   creature.GetTransform().forward, 20, true, true);
            creature.AddVFXObject(vfx);
        }

        creature.BaseMoveSpeed = skill.Speed;

        if (skill.Sound != ESoundName.sound_none)
        {
            creature.PlaySoundLoop(skill.Sound, -1, skill.SoundVolume);
        }

        if (skill.IgnoreCollision)
        {
            creature.SetPhysicsEnable(false);
        }
    }

    public override void Update(Creature creature)
    {
        // Without a target the creature stops moving but still calls DoAttack each frame.
        if (creature.Target != null)
        {
            RushSkill skill = creature.GetSkill(ESkillType.RushAttack) as RushSkill;
            creature.TurnTo(creature.Target.GetPosition(), skill.State2AutoRotateSpeed, 1);
            creature.Move(creature.GetTransform().forward);
        }

        creature.DoAttack(ESkillType.RushAttack);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        creature.BaseMoveSpeed = creature.GetParam(EParamName.MOVE_SPEED);

        RushSkill skill = creature.GetSkill(ESkillType.RushAttack) as RushSkill;

        if (skill.Sound != ESoundName.sound_none)
        {
            creature.StopSound(skill.Sound);
        }

        // Physics is enabled on every exit, whether or not Start turned it off.
        creature.SetPhysicsEnable(true);
    }
}
