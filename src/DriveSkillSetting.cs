/*
 * Serializable passive-skill values: attack speed increases for levels one to three, defaulting to
 * 0.05, 0.1 and 0.15.
 */
using UnityEngine;

[System.Serializable]
public class DriveSkillSetting : SkillSetting
{
    //1级百分比
    public float m_AttackSpeedIncreaseLevel1 = 0.05f;

    //2级百分比
    public float m_AttackSpeedIncreaseLevel2 = 0.1f;

    //3级百分比
    public float m_AttackSpeedIncreaseLevel3 = 0.15f;
}
