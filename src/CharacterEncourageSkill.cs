/*
 * Raises an assistant's defense while its HP share is at or below a threshold. Apply gives each
 * assistant of a Player a PassiveEncourageSkill. That passive sizes its bonus with
 * IncreaseDefensekPower and checks IsDangerous on every update to switch the bonus on and off.
 * Init sets the three level rates and the threshold.
 */
using UnityEngine;
using XmlTable;

public class CharacterEncourageSkill : ICharacterSkill
{
	private float[] mDefenePowerIncreasePercents = null;
    private float mDangeriousPer;

    private object[] mParameters;

    public CharacterEncourageSkill()
        : base()
	{
		mDefenePowerIncreasePercents = new float[] { 0f, 0.10f, 0.20f, 0.30f };

        // Default threshold as a fraction of full HP; Init replaces it with m_HpThreshold.
        mDangeriousPer = 0.25f;
		
		SkillType = ESkillType.Encourage;

        mParameters = new object[] { 0, 0 };
	}
	
	public override void Apply(GameUnit unit)
	{
		Player player = unit as Player;
		// Apply expects a Player; null assistants are skipped.
		foreach(Assistant assit in player.mAssists)
		{
			if(assit != null)
			{
				if(!assit.mPassiveSkillManager.IsExist(ESkillType.Encourage))
				{
					PassiveEncourageSkill encourage = new PassiveEncourageSkill(this);
		       		assit.mPassiveSkillManager.AddSkill(encourage);
				}
				else 
				{
					assit.mPassiveSkillManager.Recalcuate(ESkillType.Encourage);
				}
			}
		}
	}	
	
	public float IncreaseDefensekPower(float defensePower)
	{
		return defensePower * mDefenePowerIncreasePercents[(int)PointNum];
	}
	
	public bool IsDangerous(GameUnit unit)
	{
        // The check is inclusive: with a threshold of 0.25, a unit at exactly 25% HP counts as in
        // danger.
        return unit.HpPercent <= mDangeriousPer;
	}
	
	public override object[] GetDescriptionParam()
	{
		// Both values are rounded up to whole percents: a threshold of 0.25 gives 25 and a rate of
		// 0.2 gives 20.
		int value = (int)Mathf.Ceil(mDangeriousPer * 100);
		int value2 = (int)Mathf.Ceil(mDefenePowerIncreasePercents[(int)PointNum] * 100);
        
		mParameters[0] = value;
        mParameters[1] = value2;

        return mParameters;
	}

    public override void Init(SkillSetting setting)
    {
        EncourageSkillSetting encourage = setting as EncourageSkillSetting;
        mDefenePowerIncreasePercents[1] = encourage.m_DefensePowerIncreaseLevel1;
        mDefenePowerIncreasePercents[2] = encourage.m_DefensePowerIncreaseLevel2;
        mDefenePowerIncreasePercents[3] = encourage.m_DefensePowerIncreaseLevel3;
        mDangeriousPer = encourage.m_HpThreshold;
    }


}
