/*
 * Serializable passive-skill values: per-level attack power increases of 0.05, 0.1 and 0.15.
 */
using UnityEngine;

[System.Serializable]
public class MoraleSkillSetting : SkillSetting
{
    //1级百分比
    public float m_AttackPowerIncreaseLevel1 = 0.05f;

    //2级百分比
    public float m_AttackPowerIncreaseLevel2 = 0.1f;

    //3级百分比
    public float m_AttackPowerIncreaseLevel3 = 0.15f;
}
