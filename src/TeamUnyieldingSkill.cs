/// <summary>
/// While a unit's HP is below the condition percentage it gets the rate of its base attack power
/// added.
/// </summary>
public class TeamUnyieldingSkill : TeamSkill
{
    protected float mHpCondition;
    private float mAttackRate;
    /// <summary>
    /// The bonus actually granted, kept so Inactive takes off the same amount even if base attack
    /// power changes meanwhile.
    /// </summary>
    private float mIncreasedAttack;
    /// <summary>
    /// Makes the bonus apply once per threshold crossing instead of stacking on every Update.
    /// </summary>
    private bool mIsActive;

    public TeamUnyieldingSkill(Assistant owner, float hpBelowCondition, float attackRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamUnyieldingSkill;
        mHpCondition = hpBelowCondition;
        mAttackRate = attackRate;
    }

    /// <summary>
    /// Subclasses may replace the trigger; here it is strictly below, so HP exactly at the
    /// threshold gives nothing.
    /// </summary>
    protected virtual bool IsConditionMet(GameUnit unit)
    {
        return unit.HpPercent < mHpCondition;
    }

    public override void Update(PassiveSkillManager manager)
    {
        bool conditionMet = IsConditionMet(manager.GetOwner());
        if (conditionMet && !mIsActive)
        {
            // Example: base attack 100 at rate 0.3 adds 30, and leaving the condition removes
            // exactly 30.
            mIncreasedAttack = manager.GetOwner().BaseAttackPower * mAttackRate;
            manager.IncreaseAttackPower(mIncreasedAttack);
            mIsActive = true;
        }
        else if (!conditionMet && mIsActive)
        {
            Inactive(manager);
        }
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        if (mIsActive)
        {
            manager.IncreaseAttackPower(-mIncreasedAttack);
            mIsActive = false;
        }
    }
}
