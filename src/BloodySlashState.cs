/// <summary>
/// Drives the bloody slash skill for one animation play, and only the local copy of the creature
/// calls DoAttack. An assistant auto-targets and faces its Target on the local copy only. An enemy
/// faces TargetLookPosition and auto-targets with no unit on every copy. The state finishes through
/// OnSkillStateFinish past 90 percent of the animation and spawns an effect at the 0.05 mark.
/// </summary>
public class BloodySlashState : CreatureSkillAttackState
{
    public BloodySlashState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A12_skill3);
        creature.ResetAttack(ESkillType.BloodySlash);
    }

    public override void Update(Creature creature)
    {
        if (creature.IsLocal())
        {
            creature.DoAttack(ESkillType.BloodySlash);
        }

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            if (creature.IsLocal())
            {
                creature.DoAutoTarget(creature.Target, ESkillType.BloodySlash, true);

                LookAtTarget(creature, -1);
            }
        }
        else if (creature.GameUnitType == EGameUnitType.ENEMY)
        {
            UnityEngine.Vector3 pos = creature.TargetLookPosition;
            // Setting y to the creature's own height keeps LookAt turning on the horizontal plane,
            // so a raised or lowered look point does not tilt the body.
            pos.y = creature.GetPosition().y;
            creature.GetTransform().LookAt(pos);
            creature.DoAutoTarget(null, ESkillType.BloodySlash, true);
        }

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
        }

        if (creature.IsAnimTriggered(0.05f))
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zomslayer_bloodyslash",
                                                  creature.GetTransform(),
                                                  UnityEngine.Vector3.zero,
                                                  creature.GetTransform().forward, -1, true);
        }
    }
}
