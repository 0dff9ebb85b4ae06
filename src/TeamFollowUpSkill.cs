using UnityEngine;

/// <summary>
/// After a critical hit, with the given chance, the unit gets the rate of its base attack power
/// added for the follow-up time; another proc in that time only extends it.
/// </summary>
public class TeamFollowUpSkill : TeamSkill
{
    private float mTime;
    private float mAttackRate;
    private float mChance;
    private float mIncreasedAttack;
    private float mStopTime;
    private bool mIsActive;

    public TeamFollowUpSkill(Assistant owner, float time, float attackRate, float chance)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamFollowUpSkill;
        mTime = time;
        mAttackRate = attackRate;
        mChance = chance;
    }

    public void ActiveAfterCrit(PassiveSkillManager manager)
    {
        if (Random.value > mChance)
            return;

        mStopTime = Time.time + mTime;
        if (!mIsActive)
        {
            mIncreasedAttack = manager.GetOwner().BaseAttackPower * mAttackRate;
            manager.IncreaseAttackPower(mIncreasedAttack);
            mIsActive = true;
        }
    }

    public override void Update(PassiveSkillManager manager)
    {
        if (mIsActive && Time.time > mStopTime)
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
