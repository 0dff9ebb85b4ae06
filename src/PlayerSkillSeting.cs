/*
 * Serializable root that pairs the player's initiative and passive skill setting groups.
 */
using System;

[Serializable]
public class PlayerSkillSeting
{
    // 主动技能设置
    public PlayerInitiativeSkillSetting m_PlayerInitiativeSkillSetting;

    // 被动技能设置
    public PlayerPassiveSkillSetting m_PlayerPassiveSkillSetting;
}
