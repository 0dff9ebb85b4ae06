/*
 * Scales the world's chain value for the local player only. Apply writes 1 plus the rate for the
 * current PointNum into GameWorld's ChainScaleValuePercent. Init fills rates 1 to 3 from a
 * ForceSkillSetting.
 */
using XmlTable;

public class CharacterForceSkill : ICharacterSkill
{
	private float[] mEnegyIncreasePercent;
    private object[] mParameters;

    public CharacterForceSkill()
        : base()
	{
		mEnegyIncreasePercent = new float[] { 0f, 0.05f, 0.1f, 0.15f };
		
		SkillType = ESkillType.Force;

        mParameters = new object[] { 0 };
	}
	
	public override void Apply(GameUnit unit)
	{
		if(unit.IsLocal())
		{
			// The value is assigned, not added, so repeated Apply calls don't stack: a rate of
			// 0.15 always gives 1.15.
			GameWorld.GetInstance().ChainScaleValuePercent = 1f + mEnegyIncreasePercent[(int)PointNum];
		}
	}

	public override object[] GetDescriptionParam()
	{
		int value = (int)(mEnegyIncreasePercent[(int)PointNum] * 100);
        mParameters[0] = value;
        return mParameters;
	}

    public override void Init(SkillSetting setting)
    {
        ForceSkillSetting force = setting as ForceSkillSetting;
        mEnegyIncreasePercent[1] = force.m_EnergyIncreaseLevel1;
        mEnegyIncreasePercent[2] = force.m_EnergyIncreaseLevel2;
        mEnegyIncreasePercent[3] = force.m_EnergyIncreaseLevel3;
    }
}
