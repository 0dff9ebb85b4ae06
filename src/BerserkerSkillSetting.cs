/*
 * Serializable initiative skill values: a health boost, an attack and defense boost, their
 * duration and a trigger chance.
 */
using UnityEngine;

[System.Serializable]
public class BerserkerSkillSetting : InitiativeSkillSetting
{
    // 气力值提升
    public float m_HpIncrease = 0.3f;

    // 攻击力和防御力提升
    public float m_PropertyIncrease = 0.2f;

    // 持续时间
    public float m_Duration = 10.0f;

    // 概率
    public float m_Chance = 0.1f;
}
