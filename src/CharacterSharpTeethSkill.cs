/*
 * Implements a sharp teeth passive that raises its own unit's attack by a level-based percentage
 * of its base attack. Apply keeps one PassiveSharpTeethSkill per unit and recalculates it when
 * applied again. CalculateImprovement turns the percentage into a flat amount. Active adds that
 * amount and Inactive subtracts it. Init overwrites levels 1 to 3 from a SharpTeethSkillSetting.
 */
using UnityEngine;

public class CharacterSharpTeethSkill : ICharacterSkill
{
    /// <summary>
    /// Index 0 is always 0, so a skill with no points adds nothing.
    /// </summary>
    private float[] mAttackPowerIncPercent;
    private object[] mParameters;

    public CharacterSharpTeethSkill()
    {

        mAttackPowerIncPercent = new float[] { 0.0f, 0.05f, 0.1f, 0.15f };

        SkillType = ESkillType.SharpTeeth;
        mParameters = new object[]{0};
       
    }

    /// <summary>
    /// Reads any level's entry directly, without checking the range 0 to 3.
    /// </summary>
    public float GetAttackIncreasePercents(int point)
    {
        return mAttackPowerIncPercent[point];
    }
    
    // An passive skill for an character unit.
    public override void Apply(GameUnit unit)
    {
        // A second Apply does not add another passive. It recalculates the existing one.
        if (!unit.mPassiveSkillManager.IsExist(ESkillType.SharpTeeth))
        {
            PassiveSharpTeethSkill skill = new PassiveSharpTeethSkill(this);
            unit.mPassiveSkillManager.AddSkill(skill);
        }
        else
        {
            unit.mPassiveSkillManager.Recalcuate(ESkillType.SharpTeeth);
        }
    }

    public float IncreaseAttackPower(float attackPower)
    {
        // For example, base 80 at PointNum 1 with 0.05 gives 4.
        return attackPower * mAttackPowerIncPercent[PointNum];
    }

	
	public override object[] GetDescriptionParam()
    {
        // The cast truncates the percentage toward zero.
        int attackPercent = (int)(mAttackPowerIncPercent[PointNum] * 100);
        mParameters[0] = attackPercent;
        return mParameters;
    }
	
	public override void Init(SkillSetting setting)
	{
		// The setting must be a SharpTeethSkillSetting, or the reads below fail on null.
		SharpTeethSkillSetting sharpTeethSkillSetting = setting as SharpTeethSkillSetting;
		mAttackPowerIncPercent[1] = sharpTeethSkillSetting.m_AttackPowerIncreaseLevel1;
		mAttackPowerIncPercent[2] = sharpTeethSkillSetting.m_AttackPowerIncreaseLevel2;
		mAttackPowerIncPercent[3] = sharpTeethSkillSetting.m_AttackPowerIncreaseLevel3;
	}
}


public class PassiveSharpTeethSkill : PassiveSkill
{
    private CharacterSharpTeethSkill mCharacterSharpTeethSkill;
    /// <summary>
    /// Flat attack bonus last computed by CalculateImprovement.
    /// </summary>
    private float mIncreaseAttackPower;

    public PassiveSharpTeethSkill(CharacterSharpTeethSkill skill)
    {
        mCharacterSharpTeethSkill = skill;
        mIncreaseAttackPower = 0.0f;

        SkillType = ESkillType.SharpTeeth;
    }

    public override void Active(PassiveSkillManager manager)
    {

        manager.IncreaseAttackPower(mIncreaseAttackPower);
    }


    public override void Inactive(PassiveSkillManager manager)
    {
        // Subtracts the current amount. This matches Active only if no recalculation happened in
        // between.
        manager.IncreaseAttackPower(-mIncreaseAttackPower);
    }


    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        // Scales the owner's base attack by the shared skill's current level.
        mIncreaseAttackPower = mCharacterSharpTeethSkill.IncreaseAttackPower(manager.GetOwner().BaseAttackPower);
    }

    public override bool IsValid(PassiveSkillManager manager)
    {
        return false;
    }
}
