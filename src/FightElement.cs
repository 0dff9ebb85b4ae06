/*
 * Serializable description of one attack step: its type, floating flag, hit reaction speed,
 * radius, force and auto-target timing. Each Vector2 window pairs a start value with an end value,
 * such as damage checks from 0.1 to 0.6 and cancelling from 0.8 to 0.99.
 */
using UnityEngine;

[System.Serializable]
public class FightElement
{
    //攻击方式
    public EFightType m_FightType;
    //是否是浮空攻击
    public bool isFloatingAttack;

    // 受击后表现的动作速度
    public float AnimatorSpeedWhenHit = 1.0f;
    //插入动画到另一个动画之间的时间
    public float TimeOfAnimatorChange;
    //攻击检测碰撞半径
    public float m_Radius = 0.7f;

    /// <summary>
    /// Force of the attack, 20 by default.
    /// </summary>
    public float m_Force = 20;

    //攻击可以造成伤害的正确时间段
    public Vector2 m_AttackCheckRange = new Vector2(0.1f, 0.6f);

    //当前攻击输入可以造成影响的时间段
    public Vector2 m_InputCheckRange = new Vector2(0.0f, 0.6f);

    //是否可以打乱这一次的攻击的时间段
    public Vector2 m_CancelCheckRange = new Vector2(0.8f, 0.99f);

    //什么时候结束自动目标
    public float m_EndAutoTargetPoint = 0.3f;

    //每秒钟的自动追踪角度
    public float m_AutoTargetRotateAngular = 360;

    /// <summary>
    /// Check timer interval, 0.2 by default.
    /// </summary>
    public float m_CheckTimerInterval = 0.2f;
}
