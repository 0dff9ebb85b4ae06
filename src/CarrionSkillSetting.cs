/*
 * Serializable passive-skill values: three per-level player health increases, defaulting to 0.1,
 * 0.2 and 0.3.
 */
using UnityEngine;

[System.Serializable]
public class CarrionSkillSetting : SkillSetting
{
    //1级百分比
    public float m_PlayerHpIncreaseLevel1 = 0.1f;

    //2级百分比
    public float m_PlayerHpIncreaseLevel2 = 0.2f;

    //3级百分比
    public float m_PlayerHpIncreaseLevel3 = 0.3f;
}
