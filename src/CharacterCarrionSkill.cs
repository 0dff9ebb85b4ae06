/*
 * Grants a bonus to max HP whose size depends on PointNum. Apply attaches one PassiveCarrionSkill
 * to the unit. That passive calls IncreasePercent on the unit's original max HP to get the bonus
 * amount. Entry 0 of the rate table is the value for no points, and Init replaces entries 1 to 3.
 */
using UnityEngine;
using XmlTable;

public class CharacterCarrionSkill : ICharacterSkill
{
    private float[] mHpIncreasePercents;

    private object[] mParameters;

    public CharacterCarrionSkill()
        : base()
    {
		mHpIncreasePercents = new float[] { 0f, 0.1f, 0.2f, 0.3f };

        mParameters = new object[] { 0 };
		SkillType = ESkillType.Carrion;
    }
	
	/// <summary>
	/// Returns the raw rate for any point count from 0 to 3, whatever the current PointNum is.
	/// </summary>
	public float GetHpIncreasePercents(int point)
	{
		return mHpIncreasePercents[point];
	}

	
	public override void Apply(GameUnit unit)
	{
		// The passive is created once per unit; later calls go through the manager's Recalcuate
		// instead.
		if(!unit.mPassiveSkillManager.IsExist(ESkillType.Carrion))
		{
			PassiveCarrionSkill carrionSkill = new PassiveCarrionSkill(this);
       		unit.mPassiveSkillManager.AddSkill(carrionSkill);
		}
		else 
		{
			unit.mPassiveSkillManager.Recalcuate(ESkillType.Carrion);
		}
	}	

    public int IncreasePercent(int hp)
	{
		// Rounds up: an original max HP of 310 at rate 0.05 gives ceil(15.5) = 16.
		return (int)Mathf.Ceil(hp * mHpIncreasePercents[(int)PointNum]);
	}
	
	public override object[] GetDescriptionParam()
	{
		int value = (int)(mHpIncreasePercents[(int)PointNum] * 100);
        mParameters[0] = value;
        return mParameters;
	}

    public override void Init(SkillSetting setting)
    {
        CarrionSkillSetting carrion = setting as CarrionSkillSetting;
        mHpIncreasePercents[1] = carrion.m_PlayerHpIncreaseLevel1;
        mHpIncreasePercents[2] = carrion.m_PlayerHpIncreaseLevel2;
        mHpIncreasePercents[3] = carrion.m_PlayerHpIncreaseLevel3;
    }
}
