/*
 * Serializable player gun tuning: a combo cap, a turn rate, critical and force values, and an
 * attack count.
 */
using UnityEngine;

[System.Serializable]
public class PlayGunSetting
{
    //Player连击的最大次数
    public int MaxGunCombo = 0;
    //Player转向的角速度
    public float RangeTurnRotateAngular = 180;

    //玩家攻击力的增幅
    public float Critical = 0.1f;
    //玩家攻击的硬直可以作用的力
    public float Force = 50;
    /// <summary>
    /// Number of attacks, one by default.
    /// </summary>
    public int AttackNum = 1;
}
