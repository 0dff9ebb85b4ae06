/*
 * Holds tunable gameplay numbers in serializable classes for bombs, match rounds, the flag mode,
 * the FFA mode and ping clamping, which Unity shows and saves as nested groups on one component.
 * OnlineParameters carries one instance of each group plus loose bomb-throw values and forwards
 * three of them through getters. The initializers are only defaults, since values saved on the
 * component in a scene or prefab replace them when it loads.
 */
using UnityEngine;

/// <summary>
/// Without this attribute Unity would neither serialize nor show the nested group on
/// OnlineParameters.
/// </summary>
[System.Serializable]
public class HaltBombDamage
{
    public float m_duration = 2.0f;
    public int m_damage = 4;
    public float m_pushForce = 3.0f;
}
[System.Serializable]
public class PoisionBombDamage
{
    public float m_duration = 2.0f;
    public float m_damageInterval = 1.0f;
    public float m_damagePercent = 0.1f;
    public float m_damageBufPercent = 0.2f;
    public float m_pushForce = 3.0f;
}
[System.Serializable]
public class SlowMoveBombDamage
{
    public float m_duration = 2.0f;
    public float m_slowRatio = 0.8f;
    public int m_damage = 4;
    public float m_pushForce = 2.0f;
    public float m_animationSlowRatio = 0.5f;
}
[System.Serializable]
public class StunBombDamage
{
    public float m_duration = 2.0f;
    public int m_damage = 3;
    public float m_pushForce = 2.0f;
}
/// <summary>
/// 炸弹参数
/// </summary>
[System.Serializable]
public class BombParameter
{
    /// <summary>
    /// Each bomb type has its own damage group, while explode range, spawn and life intervals,
    /// friction and force are shared by all bomb types.
    /// </summary>
    public HaltBombDamage m_HaltBombDamage;
    public PoisionBombDamage m_PoisionBombDamage;
    public SlowMoveBombDamage m_SlowMoveBombDamage;
    public StunBombDamage m_StunBombDamage;
    public float m_explodeRange = 6.0f;
    public int m_maxCreateBombInterval = 5;
    public int m_minCreateBombInterval = 10;
    public int m_BombLifeInterval = 8;
    public float m_friction = 2.0f;
    public float m_FixedForce = 20f;
}
/// <summary>
/// 单局参数
/// </summary>
[System.Serializable]
public class MatchParameter
{
    public int m_roundInterval = 5;
    public int m_venusLoseNumWithBomb = 2;
}
/// <summary>
/// 夺旗守旗模式下的玩家参数
/// </summary>
[System.Serializable]
public class FlagModePlayerParameter
{
    public float m_entityScale = 2;
    /// <summary>
    /// Holds three entries, like m_hpIncrease below, so code that indexes either array must stay
    /// within 0 to 2.
    /// </summary>
    public float[] m_attackPowerIncrease = new float[3] { 4, 3, 2 };
    public float m_moveSpeedDecrease = 0.5f;
    public float m_animationSpeed = 0.8f;
    public float m_forceFriction = 0.4f;
    public float[] m_hpIncrease = new float[3] { 10, 8, 6 };
    public float m_beHitAnimationSpeedRation = 0.7f;//被攻击时改变animationspeed的参数
    public float m_beHitDuration = 0.5f;
    public float m_turnAroundSpeed = 0.3f;//转身速度
    public float m_venusIncreaseRate = 0.5f;//金星每秒增长量
    public int m_matchTimeInSeconds = 300;
    public int m_endMatchVenusNum = 40;
    public float m_hpLosePercent = 0.015f;//当存活人数小于10人的时候 每秒将损失的血量
    public int m_venusLoseNum = 2;//玩家阵亡损失的金星
    public int m_venusLoseNumWhenHugePlayerDie = 20;
    public int m_venusLoseNumWhenNormalPlayerDie = 5;
    public float m_HugePlayerAttackInterval = 5;
    public int m_OfflinePunishment = 2;//掉线处罚
    public int m_ChampionExteranlReward = 80;//胜利者额外奖励80星
    public int m_MatchRestInterval = 30;//一局结束 休息30秒
}
/// <summary>
/// FFA模式的参数
/// </summary>
[System.Serializable]
public class FFAParameter
{
    public int FFA_MatchTimeInSeconds = 300;
    public int FFA_EndMatchMaxVenus = 40;
    public int FFA_KillReward = 4;
    public int FFA_ExternalReward = 20;
    public float FFA_InvincibleInterval = 12;//刚出生的时候的无敌时间
    public float FFA_CameraMoveSpeed = 20;//出生点相机跳转的速度
    public float FFA_DamagePercent = 0.4f;//每次被砍减少40%的血量
    public float FFA_HitSpeed = 20;//被击中飞起来的速度
    public float FFA_HitMoveDuration = 1;//被击中向上移动的时间
    public float FFA_BeHitRange = 10f;//一次攻击 出现特效被击中的范围
    public float FFA_LifePercent = 0.6f;//最大生命值的百分比将降低为
}
/// <summary>
/// 用来绕过服务器统计数据的延迟
/// </summary>
[System.Serializable]
public class NetworkLatency
{
    /// <summary>
    /// This bound and m_MinClampPing below give a ping clamp range of 200 to 400 by default.
    /// </summary>
    public int m_MaxClampPing = 400;
    public int m_MinClampPing = 200;
}

public class OnlineParameters : MonoBehaviour
{
    public FlagModePlayerParameter m_flagModePlayerParameter;
    public FFAParameter m_FFAParameter;
    public BombParameter m_bombParameter;
    public MatchParameter m_MatchParameter;
    public NetworkLatency m_NetworkLatency;

    /// <summary>
    /// Static reference shared by all code; this class never assigns it, so whatever sets it must
    /// run before any reader uses it.
    /// </summary>
    public static OnlineParameters sInstance;
    public float BombExplodeDuration = 3f;
    public float BombThrowForce = 40f;//投掷炸弹的文职效果
    public float ThrowBombAutoTargetAngle = 60f;
    public float ThrowBombAutoTargetRange = 10;
    public float ThrowBombHeight = 2f;//投掷炸弹的高度
    public float ComboDuration = 10;
    /// <summary>
    /// Start and Update are empty, so the values change only through serialization or direct writes
    /// to the public fields.
    /// </summary>
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public short GetRoundInterval()
    {
        // The cast to short keeps the default 5 unchanged, but values above 32767 would wrap.
        return (short)m_MatchParameter.m_roundInterval;
    }
    /// <summary>
    /// Reads through m_MatchParameter, so that group must be set before this call.
    /// </summary>
    public int GetVenusLoseNumWithBomb()
    {
        return m_MatchParameter.m_venusLoseNumWithBomb;
    }
    public float GetBombExplodeRange()
    {
        // Returns the single range shared by all four bomb damage types, 6.0 by default.
        return m_bombParameter.m_explodeRange;
    }

}
