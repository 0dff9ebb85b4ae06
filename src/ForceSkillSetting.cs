/*
 * Serializable passive-skill values: energy increases for levels one to three.
 */
using UnityEngine;

[System.Serializable]
public class ForceSkillSetting : SkillSetting
{
    //1级百分比
    public float m_EnergyIncreaseLevel1 = 0.05f;

    //2级百分比
    public float m_EnergyIncreaseLevel2 = 0.1f;

    //3级百分比
    public float m_EnergyIncreaseLevel3 = 0.15f;
}
