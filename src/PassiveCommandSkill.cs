/*
 * Holds a max-HP bonus for an assistant, sized by CharacterCommandSkill from the assistant's
 * original max HP. Active adds the stored amount to the manager and Inactive removes it.
 */
using UnityEngine;

public class PassiveCommandSkill : PassiveSkill
{
    private CharacterCommandSkill mCharacterCommandSkill = null;
    private int mIncreasedHp;

    public PassiveCommandSkill(CharacterCommandSkill characterCommandSkill)
    {
        mCharacterCommandSkill = characterCommandSkill;
        mIncreasedHp = 0;
		
		SkillType = ESkillType.Command;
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
        mIncreasedHp = mCharacterCommandSkill.IncreasePercent(manager.GetOwner().GetOriginMaxHp());
    }


    public override bool IsValid(PassiveSkillManager manager)
    {
        // With false here, the manager's Active, Update and Recalcuate loops skip this entry; only
        // AddSkill computes its amount.
        return false;
    }
}
