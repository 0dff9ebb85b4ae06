/*
 * Heals a unit by a share of its max HP each time Do runs. PointNum picks the share from a
 * four-entry table. Entry 0 stays 0, and Init fills entries 1 to 3 from the setting.
 */
using UnityEngine;

public class CharacterBloodThirstySkill : ICharacterSkill
{
	private float[] mPercents;

    private object[] mParameters;

	public CharacterBloodThirstySkill()
	{
		mPercents = new float[] { 0f, 0.1f, 0.2f, 0.3f };

        mParameters = new object[] { 0 };
		
		SkillType = ESkillType.BloodThirsty;
	}
	
	public override void Do(GameUnit unit)
	{
		// With no points the skill does nothing. PointNum must stay within 0 to 3 to index
		// mPercents.
		if(PointNum > 0)
		{
			float hp = IncreaseHp(unit.MaxHp);
			unit.OnHeal(unit, hp, null);
		}
	}

    public override object[] GetDescriptionParam()
    {
        // Rounded up to a whole percent, so a rate of 0.2 is shown as 20.
        int value = (int)Mathf.Ceil((mPercents[(int)PointNum] * 100));

        mParameters[0] = value;

        return mParameters;
    }

	private int IncreaseHp(int hp)
    {
		// Rounds up: MaxHp 255 at rate 0.1 gives ceil(25.5) = 26 HP.
		return (int)Mathf.Ceil(hp * mPercents[(int)PointNum]);
    }

	
	public override bool IsCoolDown()
	{
		return true;
	}

    public override void Init(SkillSetting setting)
    {
        BloodThirstySkillSetting bloodthirsty = setting as BloodThirstySkillSetting;
        mPercents[1] = bloodthirsty.m_PlayerHpIncreaseLevel1;
        mPercents[2] = bloodthirsty.m_PlayerHpIncreaseLevel2;
        mPercents[3] = bloodthirsty.m_PlayerHpIncreaseLevel3;
    }
}
