using UnityEngine;

/// <summary>
/// Recover attack that plays its clip and returns to idle at 90%.
/// </summary>
public class CreatureRecoverState: CreatureState
{
    public CreatureRecoverState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.RECOVER);
        creature.ResetAttack(ESkillType.RecoverAttack);
    }
    public override void Update(Creature creature)
    {
        creature.DoAttack(ESkillType.RecoverAttack);

        if (creature.IsNewState == false && creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }
}
