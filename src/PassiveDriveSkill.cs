/*
 * Holds an attack-speed bonus for one unit, computed from its base attack speed by
 * CharacterDriveSkill. Active adds the stored amount to the manager and Inactive removes it. Both
 * use the value from the most recent CalculateImprovement.
 */
using UnityEngine;

public class PassiveDriveSkill : PassiveSkill
{
    private CharacterDriveSkill mCharacterDriveSkill = null;
    private float mIncreaseAttackSpeed;

    public PassiveDriveSkill(CharacterDriveSkill characterDriveSkill)
    {
        mCharacterDriveSkill = characterDriveSkill;
        mIncreaseAttackSpeed = 0f;
		SkillType = ESkillType.Drive;
    }

    public override void CalculateImprovement(PassiveSkillManager manager)
    {
        mIncreaseAttackSpeed = mCharacterDriveSkill.IncreaseAttackSpeed(manager.GetOwner().BaseAttackSpeed);
    }

    public override void Active(PassiveSkillManager manager)
    {
        manager.IncreaseAttackSpped(mIncreaseAttackSpeed);
    }

    public override void Inactive(PassiveSkillManager manager)
    {
        // The manager clamps its total at 0, so this removal never drives it negative.
        manager.IncreaseAttackSpped(-mIncreaseAttackSpeed);
    }
}
