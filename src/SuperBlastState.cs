/// <summary>
/// Runs the super blast skill. DoAttack runs every frame. While ShouldDoCheck allows it for
/// AttackCheckRange, the skill's collider moves along its own z axis by Speed times the frame time;
/// at speed 20 and a 0.05 s frame that is 1 unit. An effect spawns at 0.15 of the animation, and
/// the state finishes past 90 percent.
/// </summary>
public class SuperBlastState : CreatureSkillAttackState
{
    public SuperBlastState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.SuperBlast);
    }

    public override void Update(Creature creature)
    {
        creature.DoAttack(ESkillType.SuperBlast);

        var skill2 = creature.GetSkill(ESkillType.SuperBlast) as SwordBlastSkill;

        if (creature.ShouldDoCheck(skill2.AttackCheckRange))
        {
            skill2.ColliderTransform.Translate(0, 0, UnityEngine.Time.deltaTime*skill2.Speed); //    上一帧到这一帧的位移
        }

        LookAtTarget(creature, -1);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }

        if (creature.IsAnimTriggered(0.15f))
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/fx013_dajianshi",
                                                  creature.GetTransform(),
                                                  UnityEngine.Vector3.zero,
                                                  creature.GetTransform().forward, 5, true);
        }
    }
}
