/*
 * Keeps a single buff whose first parameter holds the percent that PointNum selects from the
 * ReflectDamagePercent settings. Do copies the current percent into that buff after a level
 * change, and GetDescriptionParam reports the same percent as a whole number.
 */
using UnityEngine;
using XmlTable;

public class CharacterBodyOdourSkill : ICharacterSkill
{
    //read from xml table
    private float[] mPercents;
    private object[] mParameters;
    
    public CharacterBodyOdourSkill()
        : base()
    {
        // Entry 0 is the value for no points; Init overwrites entries 1 to 3 and leaves entry 0 at
        // 0.
        mPercents = new float[] { 0f, 0.05f, 0.1f, 0.15f };

        BuffInfo buff = new BuffInfo();
        buff.BuffType = EBuffType.None;
        buff.Parameter1 = mPercents[0];
        buff.Parameter2 = 0f;
        buff.Parameter3 = 0;

        BuffInfo = new BuffInfo[] { buff };

        mParameters = new object[] { 0 };
    }
	
	public override object[] GetDescriptionParam()
	{
		// Truncated to an int, so 0.15 becomes 15.
		int value = (int)(mPercents[(int)PointNum] * 100);
        mParameters[0] = value;
        return mParameters;
    }

	public override void Do(GameUnit unit)
    {
        //level up
        BuffInfo[0].Parameter1 = mPercents[(int)PointNum];
    }

    public override void Init(SkillSetting setting)
    {
        BodyOdourSkillSettiing bodyOdour = setting as BodyOdourSkillSettiing;
        mPercents[1] = bodyOdour.m_ReflectDamagePercentLevel1;
        mPercents[2] = bodyOdour.m_ReflectDamagePercentLevel2;
        mPercents[3] = bodyOdour.m_ReflectDamagePercentLevel3;
    }

}
