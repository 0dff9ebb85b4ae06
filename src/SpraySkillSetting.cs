/*
 * Serializable initiative skill settings: a maximum length, a delay before the effect starts and a
 * maximum hold time.
 */
using UnityEngine;

[System.Serializable]
public class SpraySkillSetting : InitiativeSkillSetting
{
    // 最大轰炸距离
    public float m_MaxLength = 8.0f;

    // 轰炸正式发生前时间
    public float m_ChangeDuration = 1f;

    // 最大持续占用时间
    public float m_MaxKeepDuration = 2.0f;
}
