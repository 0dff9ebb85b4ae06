/// <summary>
/// 出生状态
/// </summary>
public class PriestEnemyBornState : CreatureState
{
    public PriestEnemyBornState()
    {
    }

    /// <summary>
    /// Picks a random target once, on entry, while the movement animation plays.
    /// </summary>
    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A21_move);
        creature.ChooseRandomTarget();
    }

    /// <summary>
    /// Each frame the priest turns toward its attack target and walks toward it until it is within
    /// ATTACK_RANGE, then goes idle. With a range of 5 and a distance of 7 it keeps moving, and
    /// with no target it goes idle at once.
    /// </summary>
    public override void Update(Creature creature)
    {
        Priest priest = (Priest)creature;
        GameUnit target = priest.GetAttackTarget();
        if (target != null)
        {
            creature.TurnTo(target.GetPosition(), 360, 1);
            UnityEngine.Vector3 targetPos = target.GetPosition();
            float distance = UnityEngine.Vector3.Distance(targetPos, creature.GetPosition());
            if (distance < creature.GetParam(EParamName.ATTACK_RANGE))
            {
                creature.StartIdle();
            }
            else
            {
                creature.MoveToward(targetPos);
            }
        }
        else
        {
            creature.StartIdle();
        }
    }
}
