/*
 * First phase of the lightning ray. It plays LIGHTING_RAY1, finds a target if none is set, snaps
 * to face it, and keeps turning toward it at the skill's State1RotateSpeed. It neither resets the
 * attack nor starts the skill.
 */
using UnityEngine;

public class LightingRayAttackState1 : CreatureState
{
    public LightingRayAttackState1()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.LIGHTING_RAY1);
        if (creature.Target == null) 
        {
            creature.GetTarget(true);
        }
        LookAtTarget(creature, -1);
    }

    public override void Update(Creature creature)
    {
        if(creature.Target != null) 
        {
            LightingRaySkill lightingRaySkill = creature.GetSkill(ESkillType.LightingRay) as LightingRaySkill;
            creature.TurnTo(creature.Target.GetPosition(), lightingRaySkill.State1RotateSpeed, 1f);
        }
    }
}
