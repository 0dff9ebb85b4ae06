/*
 * Serializable passive-skill values: per-level critical probability increases of 0.05, 0.07 and
 * 0.1.
 */
using UnityEngine;

[System.Serializable]
public class RecklessSkillSeting : SkillSetting
{
    //1级百分比
    public float m_CritProbilityIncreaselevel1 = 0.05f;

    //2级百分比
    public float m_CritProbilityIncreaseLevel2 = 0.07f;

    //3级百分比
    public float m_CritProbilityIncreaseLevel3 = 0.1f;
}
