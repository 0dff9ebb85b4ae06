/*
 * Base serializable settings for initiative skills: cooldown, interval, radius, reinforcement,
 * push force, a damage window and auto-target timing. Several skill settings derive from it.
 */
using UnityEngine;

[System.Serializable]
public class InitiativeSkillSetting : SkillSetting
{
    //冷却时间
    public float m_ColdDownTime = 5.0f;

    //时间间隔
    public float m_TimeInterval = 1.0f;

    //作用半径(m)
    public float m_Radius = 2.0f;

    //性能加强
    public float m_ReinForcement = 0;

    /// <summary>
    /// Push force, zero by default.
    /// </summary>
    public float m_PushForce = 0;

    //攻击可以造成伤害的正确时间段
    public Vector2 m_AttackCheckRange = new Vector2(0.0f, 1.0f);

    //什么时候结束自动目标
    public float m_EndAutoTargetPoint = 0.3f;

    //每秒钟的自动追踪角度
    public float m_AutoTargetRotateAngular = 360;

    /// <summary>
    /// Marks the skill's attack as floating; off by default.
    /// </summary>
    public bool m_IsFloatingAttack = false;
}
