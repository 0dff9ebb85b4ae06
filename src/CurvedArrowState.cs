/*
 * Curved arrow skill state. Start creates a halo effect at TargetPosition, stores it on the skill,
 * registers it with the creature and starts the skill. Update moves and resizes the halo when the
 * skill reports a hit effect, plays the skill's effects, runs the skill, and finishes once
 * CurrentAnimTime passes 0.9.
 */
using UnityEngine;

public class CurvedArrowState : CreatureSkillAttackState
{
    public CurvedArrowState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim((int)ECreatureAnim.POWER2);
        creature.ResetAttack(ESkillType.CurvedArrow);

        var curvedArrowSkill = creature.GetSkill(ESkillType.CurvedArrow) as CurvedArrowSkill;
        curvedArrowSkill.mHaloGo = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Target_01",
                                                                         creature.TargetPosition, Vector3.right, 3f,
                                                                         false, true);
        creature.AddVFXObject(curvedArrowSkill.mHaloGo);
        curvedArrowSkill.Start(creature);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        LookAtTarget(creature, Creature.CreatureSkillAttackRotateSpeed);
        var curvedArrowSkill = creature.GetSkill(ESkillType.CurvedArrow) as CurvedArrowSkill;
        if (curvedArrowSkill.ShouldPlayVFXHit(creature))
        {
            curvedArrowSkill.mHaloGo.transform.position = curvedArrowSkill.GetTargetPos();
            // The halo scales with the collision radius on x and z only; a radius of 16 gives a
            // scale of (2, 1, 2).
            curvedArrowSkill.mHaloGo.transform.localScale = new Vector3(curvedArrowSkill.CollisionRadius*0.125f, 1, curvedArrowSkill.CollisionRadius*0.125f);
        }
        // PlayVFX and Do run every frame, whether or not the hit check above passed.
        curvedArrowSkill.PlayVFX(creature);
        curvedArrowSkill.Do(creature);
        if (creature.CurrentAnimTime > 0.9f)
        {
            creature.OnSkillStateFinish(this);
        }
    }
}
