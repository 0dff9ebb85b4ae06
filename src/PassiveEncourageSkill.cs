/*
 * Switches a defense bonus on one assistant on each Update, depending on
 * CharacterEncourageSkill.IsDangerous. The bonus itself comes from the unit's base defense through
 * CalculateImprovement.
 */
using UnityEngine;

public class PassiveEncourageSkill : PassiveSkill
{
    private CharacterEncourageSkill mCharacterEncourageSkill = null;
    private float mDefensePower;
    private bool mIsActive;

    public PassiveEncourageSkill(CharacterEncourageSkill skill)
    {
        mCharacterEncourageSkill = skill;
        mDefensePower = 0f;
        SkillType = ESkillType.Encourage;

        mIsActive = false;
    }


    public override void Update(PassiveSkillManager manager)
    {
        // mIsActive makes each crossing add or remove the bonus exactly once: dropping to 20% HP
        // adds it, and climbing back above the threshold removes it.
        if (!mIsActive && mCharacterEncourageSkill.IsDangerous(manager.GetOwner()))
        {            
            manager.IncreaseDefensePower(mDefensePower);
            mIsActive = true;
        }
        else if (mIsActive && !mCharacterEncourageSkill.IsDangerous(manager.GetOwner()))
        {
            manager.IncreaseDefensePower(-mDefensePower);
            mIsActive = false;
        }
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        mDefensePower = mCharacterEncourageSkill.IncreaseDefensekPower(manager.GetOwner().BaseDefensePower);
    }
}
