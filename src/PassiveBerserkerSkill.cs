/*
 * Runs the timed berserker buff on one unit. CalculateImprovement fixes the bonus amounts from the
 * unit's original max HP and base stats. ActiveAfterSkill adds those amounts through the manager
 * and starts a visual effect, and Update takes them back once the stop time passes. Expiry
 * subtracts whatever amounts are stored at that moment.
 */
using UnityEngine;

public class PassiveBerserkerSkill : PassiveSkill
{
    private CharacterBerserkerSkill mCharacterBerserkerSkill = null;

    /// <summary>
    /// True while the bonuses are counted in the manager's totals; it keeps a second trigger from
    /// adding them again.
    /// </summary>
    private bool mIsActive;

    private int mHp;
    private float mAttackPower;
    private float mDefensePower;
    private float mMoveSpeed;
    private float mAttackSpeed;

    float mStopTime = 0f;

    GameObject VFX_Buf;
	
	public PassiveBerserkerSkill(CharacterBerserkerSkill skill)
	{
        mIsActive = false;
		mCharacterBerserkerSkill = skill;
		SkillType = ESkillType.Berserker;
		
		mHp = 0;
		mAttackPower = 0f;
		mDefensePower = 0f;
		mMoveSpeed = 0f;
        mAttackSpeed = 0f;
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        GameUnit gameUnit = manager.GetOwner();
        mHp = mCharacterBerserkerSkill.IncreaseHp(gameUnit.GetOriginMaxHp());
        mAttackPower = mCharacterBerserkerSkill.IncreaseProperty(gameUnit.BaseAttackPower);
        mDefensePower = mCharacterBerserkerSkill.IncreaseProperty(gameUnit.BaseDefensePower);
        mMoveSpeed = mCharacterBerserkerSkill.IncreaseProperty(gameUnit.BaseMoveSpeed);
        mAttackSpeed = mCharacterBerserkerSkill.IncreaseProperty(gameUnit.BaseMoveSpeed);
    }

    public override void Update(PassiveSkillManager manager)
    {
        if (mIsActive && Time.time > mStopTime)
        {
            manager.IncreaseMaxHp(-mHp);

			GameUnit unit = manager.GetOwner();
			// After the max-HP bonus is withdrawn, HP above the new MaxHp is cut back: HP 250
			// against MaxHp 200 loses 50.
			int diff = unit.Hp - unit.MaxHp;
			if(diff > 0) 
			{
				unit.ChangeHp(-diff);
            }

            manager.IncreaseAttackPower(-mAttackPower);
            manager.IncreaseDefensePower(-mDefensePower);
            manager.IncreaseMoveSpeed(-mMoveSpeed);
            VFXManager.GetInstance().DeleteObject(VFX_Buf);
            mIsActive = false;
        }
    }


    public void ActiveAfterSkill(PassiveSkillManager manager)
    {
        // Every trigger moves the end time out by the full duration, even while the buff is
        // already active.
        mStopTime = Time.time + mCharacterBerserkerSkill.mDuration;

        if (!mIsActive)  //not duplicated 
        {
            GameUnit owner = manager.GetOwner();

            manager.IncreaseMaxHp(mHp);
            // Current HP rises by the same amount as max HP, for example 60 from an original max
            // HP of 200 at rate 0.3.
            owner.ChangeHp(mHp);

            manager.IncreaseAttackPower(mAttackPower);
            manager.IncreaseDefensePower(mDefensePower);
            manager.IncreaseMoveSpeed(mMoveSpeed);

            VFX_Buf = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_buff2", owner.GetTransform(), Vector3.zero, owner.GetTransform().forward, mCharacterBerserkerSkill.mDuration, true, true, 1f, 1f);
        }

        mIsActive = true;
    }
}
