/*
 * Serializable group of initiative skill settings: four for offline play, plus separate
 * crazy-rush, poison-gas and curved-shot settings for online play. Each field is its own instance,
 * so online values can differ from offline ones.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInitiativeSkillSetting
{
    // 衔尸感染
    public InfectSkillSetting m_InfectSkillSetting;
    // 疯狂猛冲
    public CrazyRushSetting m_CrazyRushSetting;
    // 气化喷射
    public SpraySkillSetting m_SpraySkillSetting;
    // 毒禽致瘫
    public FartSkillSetting m_FartSkillSetting;

    // 联机使用的主动技能单独现在独立的面向，否则会发生狠拽的问题。
    // 扫射联机技能
    public CrazyRushSetting m_OnlineCrazyRushSkillSetting;

    // 毒气联机技能
    public PoisonGasSkillSetting m_OnlinePoisonGasSkillSetting;

    // 曲射联机技能
    public CurvedShotSkillSetting m_OnlineCurvedShotSkillSetting;
}
