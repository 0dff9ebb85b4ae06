/// <summary>
/// Middle phase of the thunder summon: plays the summon loop and starts the skill; the condition
/// graph leaves it once the skill has struck its last wave.
/// </summary>
public class ThunderSummonState : CreatureState
{
    public ThunderSummonState()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.THUNDER_SUMMON2);
        creature.ResetAttack(ESkillType.ThunderSummon);
        creature.GetSkill(ESkillType.ThunderSummon).Start(creature);
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        // A summon cut short (stun, death) strikes no further waves.
        (creature.GetSkill(ESkillType.ThunderSummon) as StaySkill).Enable = false;
    }
}
