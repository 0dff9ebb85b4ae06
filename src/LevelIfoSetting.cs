/*
 * Holds enemy configuration as an array of EnemyTypesSet entries, each pairing enemy-kind flags
 * with a MinLevel/MaxLevel range, plus a limit on simultaneous enemies.
 */
using System;

using UnityEngine;

[Serializable]
public class EnemyTypesSet
{
    public bool SOLDIER;
    public bool SLAYER;
    public bool ARCHER;
    public bool RIFLEMAN;
    public bool FIREMAGE;
    public bool PRIEST;
    public bool Ele;
    public bool Boss;
    public int MinLevel;
    public int MaxLevel;
}

public class LevelIfoSetting : MonoBehaviour
{
    public EnemyTypesSet[] EnemyTypesSet;
    public int MaxEnemyNumOneMoment = 2;

    private static LevelIfoSetting ME = null;
    /// <summary>
    /// Returns null until Init runs; whichever component calls Init last becomes the instance.
    /// </summary>
    public static LevelIfoSetting GetInstance()
    {
        return LevelIfoSetting.ME;
    }

    public void Init()
    {
        LevelIfoSetting.ME = this;
    }
}
