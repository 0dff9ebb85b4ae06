/*
 * Implements a venom skill that attaches a poison buff with a given probability. IsCoolDown is
 * replaced by a random roll against BuffProbability. Do copies the current level's damage
 * percentage into the single BuffInfo entry. Init loads the level percentages, the buff duration
 * and the probability.
 */
using UnityEngine;


public class CharacterVenomSkill : ICharacterSkill
{
    private float[] mPercents;
    private object[] mParameters;

    public CharacterVenomSkill()
    {
        SkillType = ESkillType.Venom;

        mPercents = new float[] { 0.0f, 0.2f, 0.3f, 0.4f };

        BuffInfo buff = new BuffInfo();
        buff.BuffType = EBuffType.Poision; // last 4s, each 1s deduct damage
        buff.Parameter1 = 4;
        buff.Parameter2 = 1f;
        // Starts at the level 0 value of 0, until Do writes the current level.
        buff.Parameter3 = mPercents[0];
        BuffInfo = new BuffInfo[] { buff };
        BuffProbability = 1.0f;
        mParameters = new object[]{0};
    }
    
	public override object[] GetDescriptionParam()
    {
        int buffPercent = (int)Mathf.Ceil(mPercents[PointNum] * 100);
        mParameters[0] = buffPercent;
        return mParameters;
    }
	
	
	
	public override void Do(GameUnit unit)
    {
        // Overwrites the shared buff entry on each call, so the buff carries the latest PointNum.
        BuffInfo[0].Parameter3 = mPercents[PointNum];
    }


    public override bool IsCoolDown()
    {
        // Random.value lies in [0, 1], so a probability of 1.0 always passes and 0.3 passes about
        // 30% of the time.
        return UnityEngine.Random.value <= BuffProbability;
    }
	
	public override void Init(SkillSetting setting)
	{
		VenomSkillSetting venomSkillSetting = setting as VenomSkillSetting;
		mPercents[1] = venomSkillSetting.m_DamagePercentLevel1;
		mPercents[2] = venomSkillSetting.m_DamagePercentLevel2;
		mPercents[3] = venomSkillSetting.m_DamagePercentLevel3;
		// The duration replaces the default of 4 in buff parameter 1.
		BuffInfo[0].Parameter1 = venomSkillSetting.m_Duration;
		BuffProbability = venomSkillSetting.m_Proability;
	}
}
