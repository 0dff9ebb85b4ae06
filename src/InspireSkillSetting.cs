/*
 * Serializable initiative skill values: an assistant stat boost, a critical chance boost, an
 * assistant heal ratio, an effect duration and a trigger chance.
 */
using UnityEngine;

[System.Serializable]
public class InspireSkillSetting : InitiativeSkillSetting
{   //僚机属性增幅百分比
    public float m_AssistantPropertyIncrease = 0.15f;

    // 暴击概率增幅百分比
    public float m_CritProbilityIncrease = 0.3f;

    // 僚机回血百分比
    public float m_HealRatio = 0.1f;

    //效果持续时间
    public float m_EffectDuration = 10f;

    //概率
    public float m_Chance = 0.1f;
}
