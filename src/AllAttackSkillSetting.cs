/*
 * Serializable data for an initiative skill, adding one chance value to the inherited fields.
 */
using UnityEngine;

[System.Serializable]
public class AllAttackSkillSetting : InitiativeSkillSetting
{
    //概率
    public float m_Chance = 0.1f;
}
