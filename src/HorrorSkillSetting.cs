/*
 * Serializable passive-skill values: per-level attack power decreases from 0.05 to 0.15, plus a
 * distance of 10.
 */
using UnityEngine;

[System.Serializable]
public class HorrorSkillSetting : SkillSetting
{
    //1级百分比
    public float m_AttackPowerDecreaseLevel1 = 0.05f;

    //2级百分比
    public float m_AttackPowerDecreaseLevel2 = 0.1f;

    //3级百分比
    public float m_AttackPowerDecreaseLevel3 = 0.15f;

    //距离
    public float m_Distance = 10f;

}
