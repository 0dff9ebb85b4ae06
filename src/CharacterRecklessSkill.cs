/*
 * Implements a reckless passive that raises its own unit's crit probability by a fixed amount per
 * level. Apply keeps one PassiveRecklessSkill per unit and recalculates it on repeat calls. The
 * passive reads the current level's value in CalculateImprovement, adds it on Active and subtracts
 * it on Inactive. Init overwrites levels 1 to 3 from settings, while level 0 stays 0.
 */
using UnityEngine;

public class CharacterRecklessSkill : ICharacterSkill
{
    private float[] mPercents;
    private object[] mParameters;
    
	public CharacterRecklessSkill()
    {
        // Indexed by PointNum, and entry 0 means no bonus.
        mPercents = new float[] {0.0f, 0.05f, 0.07f, 0.1f};

        SkillType = ESkillType.Reckless;
        mParameters = new object[]{0};
    }

	public override void Apply(GameUnit unit)
    {
        // Only one passive reckless skill is allowed to exist.
		if (!unit.mPassiveSkillManager.IsExist(ESkillType.Reckless))
		{
			PassiveRecklessSkill skill = new PassiveRecklessSkill (this);
			unit.mPassiveSkillManager.AddSkill (skill);
		}
		else
		{
            unit.mPassiveSkillManager.Recalcuate(ESkillType.Reckless);
		}

    }
    

    /// <summary>
    /// Gets the crit probability.
    /// </summary>
    /// <returns>The crit probability.</returns>
    public float GetCritProbability()
    {
        // The value is added directly and is not scaled by the unit's base crit.
        return mPercents[PointNum];
    }
    
    public override object[] GetDescriptionParam()
    {
        // Rounds up, while Morale and SharpTeeth truncate.
        int critPercent = (int)Mathf.Ceil(mPercents[PointNum] * 100);
        mParameters[0] = critPercent;
        return mParameters;
    }
    
	public override void Init(SkillSetting setting)
	{
		// The setting must be a RecklessSkillSeting, or the reads below fail on null.
		RecklessSkillSeting recklessSetting = setting as RecklessSkillSeting;
		mPercents[1] = recklessSetting.m_CritProbilityIncreaselevel1;
		mPercents[2] = recklessSetting.m_CritProbilityIncreaseLevel2;
		mPercents[3] = recklessSetting.m_CritProbilityIncreaseLevel3;
	}

}

public class PassiveRecklessSkill : PassiveSkill
{
    private CharacterRecklessSkill mCharacterRecklessSkill;
    /// <summary>
    /// Amount currently used by Active and Inactive. It is set only by CalculateImprovement.
    /// </summary>
    private float CritProbability;

    public PassiveRecklessSkill(CharacterRecklessSkill skill)
    {
        mCharacterRecklessSkill = skill;
        CritProbability = 0.0f;
        SkillType = ESkillType.Reckless;
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.ImproveCritProbability += CritProbability;
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        // Undoes Active exactly only if CritProbability has not been recalculated in between.
        manager.ImproveCritProbability -= CritProbability;
    }


    // Get crit probability improvement.
    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        CritProbability = mCharacterRecklessSkill.GetCritProbability();
    }
}
