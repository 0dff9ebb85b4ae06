/*
 * Holds a fixed max-HP bonus that CharacterCarrionSkill computes from the unit's original max HP.
 * Active adds the bonus to the manager's totals and Inactive subtracts the same amount.
 */
using UnityEngine;

public class PassiveCarrionSkill : PassiveSkill
{
    private CharacterCarrionSkill mCharacterCarrionSkill = null;
    private int mIncreasedHp;

    public PassiveCarrionSkill(CharacterCarrionSkill skill)
    {
        mCharacterCarrionSkill = skill;
        mIncreasedHp = 0;
		
		SkillType = ESkillType.Carrion;
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.IncreaseMaxHp(mIncreasedHp);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        manager.IncreaseMaxHp(-mIncreasedHp);
    }


    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        mIncreasedHp = mCharacterCarrionSkill.IncreasePercent(manager.GetOwner().GetOriginMaxHp());
    }

    public override bool IsValid(PassiveSkillManager manager)
    {
        // Because this returns false, the manager's Active, Update and recalculation loops pass
        // over this skill, and its amount is computed only in AddSkill.
        return false;
    }
}
