using System;
using UnityEngine;



/// <summary>
/// 碰撞行为
/// </summary>
[System.Serializable]
public class BulletHitActionInfo
{
    /// <summary>
    /// 碰撞行为类型
    /// </summary>
    public EHitAction HitAction;
    /// <summary>
    /// 爆炸范围
    /// </summary>
    public float ExplosionRadius = 5;
    /// <summary>
    /// 爆炸预设名称
    /// </summary>
    public string ExplosionPrefab = string.Empty;
    public ESoundName Sound = ESoundName.sound_none;
}


[System.Serializable]
public class GunElement
{
    /// <summary>
    /// Settings for what happens when the bullet hits; null until assigned.
    /// </summary>
    public BulletHitActionInfo BulletHitAction = null;
    public bool IsParabola = false;
    public bool IsFocusTarget = false;
    /// <summary>
    /// 子弹发出去的方向，如果choose_target方向就用瞄准方向。
    /// </summary>
    public EStartDirection StartDirection;
    /// <summary>
    /// 子弹速度
    /// </summary>
    public float BulletSpeed = 20.0f;
    /// <summary>
    /// 子弹转向速度
    /// </summary>
    public float BulletRotationSpeed = 180;
    /// <summary>
    /// 生命周期
    /// </summary>
    public float BulletLife = 5;
    /// <summary>
    /// 自动锁定
    /// </summary>
    public bool IsAutoTarget = true;
    /// <summary>
    /// 预设资源地址
    /// </summary>
    public string BulletPrefab = "Entity/Bullet";
    /// <summary>
    /// 抛物线旋转速度
    /// </summary>
    public float ParabolaRotationSpeed = 90;
}
