/// <summary>
/// Raises each unit's move speed and attack speed by the rates of its base values.
/// </summary>
public class TeamQuickSkill : TeamSkill
{
    private float mMoveSpeedRate;
    private float mAttackSpeedRate;
    private float mIncreasedMoveSpeed;
    private float mIncreasedAttackSpeed;

    public TeamQuickSkill(Assistant owner, float moveSpeedRate, float attackSpeedRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamQuickSkill;
        mMoveSpeedRate = moveSpeedRate;
        mAttackSpeedRate = attackSpeedRate;
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        // Both increases come from base values rather than current ones, so other speed boosts do
        // not compound: base move speed 5 at rate 0.2 adds 1.
        mIncreasedMoveSpeed = manager.GetOwner().BaseMoveSpeed * mMoveSpeedRate;
        mIncreasedAttackSpeed = manager.GetOwner().BaseAttackSpeed * mAttackSpeedRate;
    }

    public override void Active(PassiveSkillManager manager)
    {
        // Active and Inactive apply and remove the stored amounts, so if CalculateImprovement runs
        // between them the removal will differ from what was added.
        manager.IncreaseMoveSpeed(mIncreasedMoveSpeed);
        manager.IncreaseAttackSpped(mIncreasedAttackSpeed);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseMoveSpeed(-mIncreasedMoveSpeed);
        manager.IncreaseAttackSpped(-mIncreasedAttackSpeed);
    }
}
