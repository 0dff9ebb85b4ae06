/*
 * Implements a rush skill that moves the unit forward on each Do call at mSpeed. Start resets the
 * speed to its maximum and records the start time, so it must run before Do. When slowdown is
 * enabled, the speed fades linearly to zero over Duration.
 */
using UnityEngine;

public class CrazyRushSkill : ICharacterSkill
{
    protected float mMaxSpeed;
    protected float mSpeed;
    protected float mStartTime;
    protected bool mIsSpeedSlowDown;

    public CrazyRushSkill():
        base()
    {
        AttackReinforce = 1.0f;

        mMaxSpeed = 100.0f;

        CoolDown = 1.0f;
        LastUsedTime = -9999.0f;
        SkillType = ESkillType.CrazyRush;
    }

    public override void Do(GameUnit unit)
    {
        // The move uses the speed from the previous step. The new speed computed below takes
        // effect on the next call.
        unit.SimpleMove(unit.GetTransform().forward * mSpeed);

        if (mIsSpeedSlowDown)
        {
            // Lerp clamps its factor to 0 to 1, so the speed stays 0 after Duration. For example,
            // with max 100 and Duration 2, one second in gives 50.
            mSpeed = Mathf.Lerp(mMaxSpeed, 0, (Time.time - mStartTime) / Duration);
        }
    }

	
	public override void Init(SkillSetting setting)
	{
		base.Init(setting);
		CrazyRushSetting crazyRushSetting = setting as CrazyRushSetting;
		mMaxSpeed = crazyRushSetting.m_MaxSpeed;
		Duration = crazyRushSetting.m_Duration;
		mIsSpeedSlowDown = crazyRushSetting.m_IsSpeedSlowDown;
	}
	
    public override void Start(GameUnit unit)
    {
        mSpeed = mMaxSpeed;
        mStartTime = Time.time;
    }   
}
