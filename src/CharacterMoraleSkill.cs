/*
 * Implements a morale aura that raises the attack power of the player's assists. Apply gives each
 * non-null assist one PassiveMoraleSkill, or recalculates the one it has. The passive stores a
 * percentage of the assist's base attack, chosen by the current PointNum. It adds that amount on
 * Active and subtracts it on Inactive. Init replaces the level 1 to 3 percentages from a
 * MoraleSkillSetting, while level 0 stays 0.
 */
using UnityEngine;

public class CharacterMoraleSkill : ICharacterSkill
{
    private float[] mAttackPowerPercents;
    private object[] mParameters;
    public CharacterMoraleSkill()
    {
        mAttackPowerPercents = new float[] { 0.0f, 0.05f, 0.1f, 0.15f };

        SkillType = ESkillType.Morale;
        mParameters = new object[]{0};
    }

    /// <summary>
    /// The point is not range-checked. Only 0 to 3 index the table.
    /// </summary>
    public float GetAttackIncreasePercents(int point)
    {
        return mAttackPowerPercents[point];
    }

    public float IncreaseAttackPower(float power)
    {
        // For example, base 120 at PointNum 3 with 0.15 gives 18.
        return power * mAttackPowerPercents[PointNum];
    }

    	
    public override void Apply(GameUnit unit)
    {
        // Get the player
        Player player = unit as Player;

        // The unit must be a Player, because mAssists is read from the cast result. Null slots are
        // skipped.
        foreach (GameUnit assist in player.mAssists)
        {
            if (assist != null)
            {
                if (!assist.mPassiveSkillManager.IsExist(ESkillType.Morale))
                {
                    PassiveMoraleSkill skill = new PassiveMoraleSkill(this);
                    assist.mPassiveSkillManager.AddSkill(skill);
                }
                else
                {
                    // Recalucate attack power improvemnet.
                    assist.mPassiveSkillManager.Recalcuate(ESkillType.Morale);
                }
            }
        }
    }
	
		public override object[] GetDescriptionParam()
    {
        // Truncates to a whole percentage.
        int attackPercent = (int)(mAttackPowerPercents[PointNum] * 100);
        mParameters[0] = attackPercent;        
		return mParameters;
    }
	
	public override void Init(SkillSetting setting)
	{
		// The setting must be a MoraleSkillSetting, or the reads below fail on null.
		MoraleSkillSetting moraleSkillSetting = setting as MoraleSkillSetting;
		mAttackPowerPercents[1] = moraleSkillSetting.m_AttackPowerIncreaseLevel1;
		mAttackPowerPercents[2] = moraleSkillSetting.m_AttackPowerIncreaseLevel2;
		mAttackPowerPercents[3] = moraleSkillSetting.m_AttackPowerIncreaseLevel3;
	}    
}

// Owner for this skill is all assistance for the player.
public class PassiveMoraleSkill : PassiveSkill
{
    private CharacterMoraleSkill mCharacterMoraleSkill;
    private float mIncreaseAttackPower;

    public PassiveMoraleSkill(CharacterMoraleSkill characterCommandSkill)
    {
        mCharacterMoraleSkill = characterCommandSkill;
        mIncreaseAttackPower = 0.0f;
        SkillType = ESkillType.Morale;
    }

    public override void Active(PassiveSkillManager manager)
    {
        // Inactive must later subtract this same amount, so recalculating between the two calls
        // leaves a difference behind.
        manager.IncreaseAttackPower(mIncreaseAttackPower);
    }


    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseAttackPower(-mIncreaseAttackPower);
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        // Uses the assist's own base attack, so each assist gets a different flat bonus.
        mIncreaseAttackPower = mCharacterMoraleSkill.IncreaseAttackPower(manager.GetOwner().BaseAttackPower);
    }

    // This skill will never change. so return false.
    public override bool IsValid(PassiveSkillManager manager)
    {
        return false;
    }
}
