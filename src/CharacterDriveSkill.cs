/*
 * Raises the attack speed of a Player's assistants by a share of each one's base attack speed.
 * Apply attaches a PassiveDriveSkill to every non-null assistant that lacks one, or recalculates
 * the existing one. That passive calls IncreaseAttackSpeed to size its bonus.
 */
using XmlTable;

public class CharacterDriveSkill : ICharacterSkill
{
    private float[] mAttackSpeedPercents;

    private object[] mParameters;

    public CharacterDriveSkill()
        : base()
    {
        mAttackSpeedPercents = new float[] { 0f, 0.05f, 0.1f, 0.15f };
		
		SkillType = ESkillType.Drive;

        mParameters = new object[] { 0 };
    }
	
	public override void Apply(GameUnit unit)
	{
		Player player = unit as Player;
		foreach(Assistant assit in player.mAssists)
		{
			if(assit != null)
			{
				if(!assit.mPassiveSkillManager.IsExist(ESkillType.Drive))
				{
					PassiveDriveSkill drive = new PassiveDriveSkill(this);
		       		assit.mPassiveSkillManager.AddSkill(drive);
				}
				else 
				{
					assit.mPassiveSkillManager.Recalcuate(ESkillType.Drive);
				}
			}
		}
	}

    public float IncreaseAttackSpeed(float speed)
    {
		// No rounding is applied: a base speed of 2 at rate 0.1 gives 0.2, and with no points the
		// result is 0.
		return speed * mAttackSpeedPercents[(int)PointNum];
    }
	
	public override object[] GetDescriptionParam()
	{
		// The description shows the rate as a whole percent, truncated, so 0.15 becomes 15.
		int value = (int)(mAttackSpeedPercents[(int)PointNum] * 100);
        mParameters[0] = value;
        return mParameters;
	}

    public override void Init(SkillSetting setting)
    {
        DriveSkillSetting drive = setting as DriveSkillSetting;
        mAttackSpeedPercents[1] = drive.m_AttackSpeedIncreaseLevel1;
        mAttackSpeedPercents[2] = drive.m_AttackSpeedIncreaseLevel2;
        mAttackSpeedPercents[3] = drive.m_AttackSpeedIncreaseLevel3;
    }


}
