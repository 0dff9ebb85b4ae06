/*
 * Serializable group holding one settings object for each of the fifteen passive skills. Most
 * carry three per-level values. Inspire, AllAttack and Berserker instead derive from
 * InitiativeSkillSetting and carry cooldown and chance fields. Horror, Venom and Encourage add a
 * distance, a duration or a threshold to their level values.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPassiveSkillSetting
{
    //CR司令，自身与队友血量提高 Rogue-lie
    public CommandSkillSetting m_CommandSkillSetting;

    //CR驱动，武器能量增加（伤害为武器伤害的百分比），速度增加
    public ForceSkillSetting m_ForceSkillSetting;

    //UN驱动，减少攻击间隔（移动间隔），速度增加
    public DriveSkillSetting m_DriveSkillSetting;

    //UN士气，增加攻击力，自身与队友伤害提高
    public MoraleSkillSetting m_MoraleSkillSetting;

    //CR激励，成功攻击，一定概率增加自身和队友的暴击概率
    public InspireSkillSetting m_InspireSkillSetting;

    //UN冲动，爆击伤害提升 rogue-lie
    public RecklessSkillSeting m_RecklessSkillSeting;

    //UN利齿，攻击力提高 rogue-lie
    public SharpTeethSkillSetting m_SharpTeethSkillSetting;

    //UN嗜血，武器命中会恢复自身血量
    public BloodThirstySkillSetting m_BloodThirstySkillSetting;

    //CR剧毒，使伤害变成范围伤害
    public VenomSkillSetting m_VenomSkillSetting;

    //CR全攻，连续攻击伤害提高
    public AllAttackSkillSetting m_AllAttackSkillSetting;

    //UN幻惧
    public HorrorSkillSetting m_HorrorSkillSetting;

    //UN腐肉，击杀吸血
    public CarrionSkillSetting m_CarrionSkillSetting;

    //UN臭体，反弹伤害
    public BodyOdourSkillSettiing m_BodyOdourSkillSettiing;

    //UN鼓舞
    public EncourageSkillSetting m_EncourageSkillSetting;

    //UN暴躁
    public BerserkerSkillSetting m_BerserkerSkillSetting;
}
