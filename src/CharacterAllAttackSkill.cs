/*
 * Holds the chance value of the all-attack skill, which Init copies from its AllAttackSkillSetting
 * after applying the base settings.
 */
using UnityEngine;

public class CharacterAllAttackSkill : ICharacterSkill
{
    public float mChance;
    public CharacterAllAttackSkill()
    {
        SkillType = ESkillType.AllAttack;
    }

    public override void Init(SkillSetting setting)
    {
        base.Init(setting);
        AllAttackSkillSetting allAttack = setting as AllAttackSkillSetting;
        mChance = allAttack.m_Chance;
    }
}
