/*
 * Serializable passive-skill values: per-level damage percentages from 0.2 to 0.4, plus a duration
 * and a probability.
 */
using UnityEngine;

[System.Serializable]
public class VenomSkillSetting : SkillSetting
{
    // 伤害百分比
    public float m_DamagePercentLevel1 = 0.2f;

    public float m_DamagePercentLevel2 = 0.3f;

    public float m_DamagePercentLevel3 = 0.4f;

    // 持续时间
    public float m_Duration = 4f;

    // 概率
    public float m_Proability = 1f;
}
