/// <summary>
/// Idle decision state shared by enemy and assistant priests. Each frame it faces the target and,
/// once the attack interval has passed, either attacks or chases. An enemy ignores a full-health
/// target unless it is farther than mAttackFollowDistance, in which case it chases. An assistant
/// also faces its leader when it has no target, follows once too far away, and otherwise restores
/// equipment HP.
/// </summary>
public class PriestIdleState : CreatureState
{
    public PriestIdleState()
    {
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A00_idle);
        creature.GetTarget(true);
        creature.BeginIdle();
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.GetTarget(false);

        if (target != null)
        {
            // A priest may target itself, and turning toward its own position is skipped.
            if (target != creature)
            {
                creature.TurnTo(target.GetPosition(), 360, 1);
            }

            if (creature.IsAttackIntervalTimeOut())
            {
                float dist = UnityEngine.Vector3.Distance(creature.GetTransform().position, target.GetPosition());
                if (creature.GameUnitType == EGameUnitType.ENEMY && target.Hp == target.MaxHp)
                {
                    if (dist > Assistant.mAttackFollowDistance)
                    {
                        creature.ChooseAttackSkill(); //  防止检测距离和普通技能距离相同的情况，不停的选技能
                        creature.StartCatch();
                    }
                }
                else
                {
                    creature.ChooseAttackSkill();

                    // Chasing starts only if no attack starts, the creature is outside normal
                    // skill range, and the target is within DETECT_RANGE.
                    if (!creature.TryStartAttack() && !creature.InNormalSkillRange())
                    {
                        if (dist < creature.GetParam(EParamName.DETECT_RANGE))
                        {
                            creature.StartCatch();
                        }
                    }
                }
            }
        }

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            Assistant assistant = (Assistant)creature;

            if (target == null)
            {
                assistant.TurnTo(assistant.GetLeader().GetPosition(), 360, 1);
            }

            if (assistant.GetFollowDistance() > Assistant.mFollowDistance)
            {
                assistant.StartAssistantFollow();
                return;
            }

            creature.mEquipments.EquipmentIncreaseHp(creature); //    定时恢复装备加成的hp值
        }
    }
}
