/*
 * Raises the max HP of each assistant of a Player by a share of that assistant's original max HP.
 * Apply gives each assistant its own PassiveCommandSkill bound to this object, so a passive's
 * amount follows PointNum as of its last CalculateImprovement. Init fills rates 1 to 3 from a
 * CommandSkillSetting.
 */
using UnityEngine;
using XmlTable;

public class CharacterCommandSkill : ICharacterSkill
{
	private float[] mHpIncreasePercents;

    private object[] mParameters;
	
	public CharacterCommandSkill()
        : base()
	{
        LastUsedTime = -9999f;
        
        mHpIncreasePercents = new float[] { 0f, 0.05f, 0.1f, 0.15f };
		
		SkillType = ESkillType.Command;

        mParameters = new object[] { 0 };
	}

    public float GetHpIncreasePercents(int point)
    {
        return mHpIncreasePercents[point];
    }
	
	public override void Apply(GameUnit unit)
	{
		// Apply expects a Player. Null entries in mAssists are skipped.
		Player player = unit as Player;
		foreach(Assistant assit in player.mAssists)
		{
			if(assit != null)
			{
				if(!assit.mPassiveSkillManager.IsExist(ESkillType.Command))
				{
					PassiveCommandSkill command = new PassiveCommandSkill(this);
		       		assit.mPassiveSkillManager.AddSkill(command);
				}
				else 
				{
					assit.mPassiveSkillManager.Recalcuate(ESkillType.Command);
				}
			}
		}
	}

    public int IncreasePercent(int hp)
    {
        // Truncates instead of rounding up: an original max HP of 310 at rate 0.05 gives 15.
        return (int)(hp * mHpIncreasePercents[(int)PointNum]);
    }
	
	public override object[] GetDescriptionParam()
	{
		// The description shows the current rate as a whole percent, truncated.
		int value = (int)(mHpIncreasePercents[(int)PointNum] * 100);
        mParameters[0] = value;
        return mParameters;
	}

    public override void Init(SkillSetting setting)
    {
        CommandSkillSetting command = setting as CommandSkillSetting;
        mHpIncreasePercents[1] = command.m_HpIncreaseLevel1;
        mHpIncreasePercents[2] = command.m_HpIncreaseLevel2;
        mHpIncreasePercents[3] = command.m_HpIncreaseLevel3;
    }

}
