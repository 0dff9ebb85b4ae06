/*
 * Second phase of the lightning ray. Start plays LIGHTING_RAY2, resets the attack, starts a
 * looping thunder sound, spawns a thunder effect chosen by creature type and starts the skill.
 * Update turns toward the target at AutoTargetSpeed. End stops the sound and ends the skill.
 */
using UnityEngine;

public class LightingRayAttackState2 : CreatureState
{
    public LightingRayAttackState2()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.LIGHTING_RAY2);
        creature.ResetAttack(ESkillType.LightingRay);
        creature.PlaySoundLoop(ESoundName.sound_thunder);


        GameObject vfx = null;
        // TransformDirection rotates the offset into the creature's facing, giving a direction 8
        // up and 12 ahead in its own frame, unaffected by its scale or position.
        Vector3 pos = creature.GetTransform().TransformDirection(new Vector3(0, 8, 12));
        // Archmage and survival archmage each get their own thunder effect; for any other creature
        // type vfx stays null.
        if (creature.CreatureType == ECreatureType.ARCHMAGE)
        {
            vfx = VFXManager.GetInstance().CreateObject
                ("ZB_effect/vfx_arcmage_thunder", creature.GetTransform(), pos
                , creature.GetTransform().forward, 4f, true, true);
        }
        else if (creature.CreatureType == ECreatureType.SURVIVAL_ARCHMAGE)
        {
            vfx = VFXManager.GetInstance().CreateObject
                ("ZB_effect/vfx_arcmage_bigthunder", creature.GetTransform(), pos
                , creature.GetTransform().forward, 4f, true, true);
        }

        creature.AddVFXObject(vfx);

        LightingRaySkill lightingRaySkill = creature.GetSkill(ESkillType.LightingRay) as LightingRaySkill;
        lightingRaySkill.Start(creature);
    }

    public override void Update(Creature creature)
    {
        if(creature.Target != null) 
        {
            LightingRaySkill lightingRaySkill = creature.GetSkill(ESkillType.LightingRay) as LightingRaySkill;
            // The second phase turns at AutoTargetSpeed rather than the first phase's
            // State1RotateSpeed.
            creature.TurnTo(creature.Target.GetPosition(), lightingRaySkill.AutoTargetSpeed, 1f);
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        creature.StopSound(ESoundName.sound_thunder);
        LightingRaySkill lightingRaySkill = creature.GetSkill(ESkillType.LightingRay) as LightingRaySkill;
        lightingRaySkill.End();
    }
}
