/*
 * Implements an inspire skill for the player's assists. Apply gives each non-null assist one
 * PassiveInspireSkill, or recalculates the one it already has. CalculateImprovement fixes attack,
 * defense and crit bonuses from the assist's base stats. ActiveAfterSkill heals the assist and
 * starts or extends a timed buff that applies those bonuses. Update removes the bonuses and the
 * effect once the stop time passes. Init loads all percentages, the heal ratio, the duration and
 * the chance from an InspireSkillSetting.
 */
using UnityEngine;

public class CharacterInspireSkill : ICharacterSkill
{
    // 增加的属性百分比。比如，属性的15%
    private float mIncreaseProperty;

    // 增加的暴击几率
    private float mIncreaseCritlAbility;
    
    /// <summary>
    /// Fraction of the owner's MaxHp restored on each ActiveAfterSkill.
    /// </summary>
    public float mHealRatio;

    /// <summary>
    /// Seconds the buff lasts, counted again from each ActiveAfterSkill call.
    /// </summary>
    public float mDuration;

    /// <summary>
    /// Within this code, this is read only for the description.
    /// </summary>
    public float mChance;

    private object[] mParameters;

    public CharacterInspireSkill()
    {
        CoolDown = 2.0f;
        LastUsedTime = -9999.0f;

        mIncreaseProperty = 0.15f;
        mIncreaseCritlAbility = 0.3f;
        mDuration = 10.0f;
        SkillType = ESkillType.Inspire;
        mParameters = new object[]{0,0,0,0,0};
    }

    public override void Apply(GameUnit unit)
    {
        // The unit must be a Player, or the as-cast yields null and the loop fails.
        Player player = unit as Player;

        // Null assist slots are skipped.
        foreach (GameUnit assist in player.mAssists)
        {
            if (assist != null)
            {
                if (! assist.mPassiveSkillManager.IsExist(ESkillType.Inspire))
                {
                    PassiveInspireSkill skill = new PassiveInspireSkill(this);
                    assist.mPassiveSkillManager.AddSkill(skill);
                }
                else
                {
                    assist.mPassiveSkillManager.Recalcuate(ESkillType.Inspire);
                }
            }
        }
    }

    public float IncreaseAttakPower(float attakPower)
    {
        // Rounds up to a whole number. For example, base 47 × 0.15 = 7.05 gives 8.
        return Mathf.Ceil(attakPower * mIncreaseProperty);
    }

    public float IncreaseDefensePower(float defensePower)
    {
        return Mathf.Ceil(defensePower * mIncreaseProperty);
    }

    public float IncreaseCritlAbility(float _f)
    {
        // Unlike the attack and defense bonuses, the crit bonus is scaled from the base value and
        // is not rounded.
        return _f * mIncreaseCritlAbility;
    }
	
	public override object[] GetDescriptionParam()
    {
        int attackPercent = (int)Mathf.Ceil(mIncreaseProperty * 100);
        // Slot 1 is filled from the crit increase.
        int defencePercent = (int)Mathf.Ceil(mIncreaseCritlAbility * 100);
		int healPercent = (int)Mathf.Ceil(mHealRatio * 100);
		int duration = (int)Mathf.Ceil(mDuration);
		int chancePercent = (int)Mathf.Ceil(mChance * 100);
        // Slot order is attack, crit, heal, duration, chance, and all values are rounded up.
        mParameters[0] = attackPercent;
		mParameters[1] = defencePercent;
		mParameters[2] = healPercent;
		mParameters[3] = duration;
		mParameters[4] = chancePercent;
		return mParameters;
    }
	
	public override void Init(SkillSetting setting)
	{
		base.Init(setting);
		// The setting must be an InspireSkillSetting, or the following reads fail on null.
		InspireSkillSetting inspireSkillSetting = setting as InspireSkillSetting;
		mIncreaseProperty = inspireSkillSetting.m_AssistantPropertyIncrease;
		mIncreaseCritlAbility = inspireSkillSetting.m_CritProbilityIncrease;
		mHealRatio = inspireSkillSetting.m_HealRatio;
		mDuration = inspireSkillSetting.m_EffectDuration;
		mChance = inspireSkillSetting.m_Chance;
	}
}

// Owner for this skill is the player.
public class PassiveInspireSkill : PassiveSkill
{
    private CharacterInspireSkill mCharacterInspireSkill;
    private float mAttackPower;
    private float mDefensePower;
    private float mCritProbability;
    /// <summary>
    /// True while the bonuses are applied. It guards against adding them twice.
    /// </summary>
    private bool mIsActive;
    /// <summary>
    /// Time.time at which Update removes the buff.
    /// </summary>
    private float mStopTime;
    /// <summary>
    /// Effect object created on activation and deleted on expiry.
    /// </summary>
    private GameObject VFX_Buf;

    public PassiveInspireSkill(CharacterInspireSkill skill)
    {
        mCharacterInspireSkill = skill;
        mAttackPower = 0.0f;
        mDefensePower = 0.0f;
        mCritProbability = 0.0f;
        SkillType = ESkillType.Inspire;
        mIsActive = false;
    }

    public override void Update(PassiveSkillManager manager)
    {
        // Subtracts the stored amounts. This restores the original stats only if
        // CalculateImprovement has not changed them since activation.
        if (mIsActive && Time.time > mStopTime)
        {
            manager.IncreaseAttackPower(-mAttackPower);
            manager.IncreaseDefensePower(-mDefensePower);
            manager.ImproveCritProbability -= mCritProbability;
            mIsActive = false;

            VFXManager.GetInstance().DeleteObject(VFX_Buf);
        }
    }
    
    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        GameUnit owner = manager.GetOwner();
        mAttackPower = mCharacterInspireSkill.IncreaseAttakPower(owner.BaseAttackPower);
        mDefensePower = mCharacterInspireSkill.IncreaseDefensePower(owner.BaseDefensePower);
        mCritProbability = mCharacterInspireSkill.IncreaseCritlAbility(owner.BaseCritProbability);
    }

    public void ActiveAfterSkill(PassiveSkillManager manager)
    {
        // Each activation heals by mHealRatio × MaxHp, even when the buff is already active.
        GameUnit owner = manager.GetOwner();
        // Restore HP
        owner.OnHeal(null, owner.MaxHp * mCharacterInspireSkill.mHealRatio);

        // Calling this again while active extends the buff without stacking it. For example, calls
        // at t=5 and t=12 with duration 10 end the buff at t=22, with the bonuses applied once.
        mStopTime = Time.time + mCharacterInspireSkill.mDuration;
        // Bonuses and the effect are added only when the buff is inactive, so only one effect
        // object exists at a time.
        if (!mIsActive)
        {
            manager.IncreaseAttackPower(mAttackPower);
            manager.IncreaseDefensePower(mDefensePower);
            manager.ImproveCritProbability += mCritProbability;

            VFX_Buf = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_buff1", owner.GetTransform(), Vector3.zero, owner.GetTransform().forward, 20f);
            Debug.Log("++++++++++++++++++++ Power Increase!");
        }
        mIsActive = true;

    }
}
