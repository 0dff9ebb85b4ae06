/*
 * Serializable initiative skill settings: a slow-down flag, a speed cap and a duration.
 */
using UnityEngine;

[System.Serializable]
public class CrazyRushSetting : InitiativeSkillSetting
{
    //是否减速
    public bool m_IsSpeedSlowDown = false;

    //最大速度
    public float m_MaxSpeed = 100;

    //持续时间
    public float m_Duration = 3.0f;
}
