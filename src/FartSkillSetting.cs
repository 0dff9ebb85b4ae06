/*
 * Serializable initiative skill settings: a distance, a stun probability and a smash trigger time.
 */
using UnityEngine;

[System.Serializable]
public class FartSkillSetting : InitiativeSkillSetting
{
    //距离
    public float m_Distance = 10f;

    //眩晕的概率
    public float m_ProablityToStun = 1f;

    /// <summary>
    /// Smash trigger time, 0.9 by default.
    /// </summary>
    public float m_SmashTriggerTime =0.9f;
}
