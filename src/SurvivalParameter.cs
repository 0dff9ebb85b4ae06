/*
 * Holds survival mode tuning as serialized fields and turns it into rewards and per-wave settings.
 * Wave-count rewards grow as an arithmetic series over whole intervals passed. First-time rewards
 * pay for the highest newly reached milestone. GetSurivalDataByWave picks a SurvivalData entry for
 * a wave and reuses entries past LoopStartWave. SurvivalData also maps abstract enemy kinds to
 * concrete creature types and rolls loot.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FirstTimeReward
{
    /// <summary>
    /// Milestones start at InitWaveCount and repeat every WaveInterval waves. Each pays its Init
    /// value plus the milestone index times its Interval step, capped by the Max fields.
    /// MaxWaveLimit bounds the last milestone.
    /// </summary>
    public int InitWaveCount;
    public int WaveInterval;
    public int InitMithrilCount;
    public int MithrilInterval;
    public int InitCoinCount;
    public int CoinInterval;
    public float InitOreCount;
    public float OreInterval;
    public int MaxMithril = 9999;
    public int MaxCoin = 9999;
    public int MaxOre = 9999;
    public int MaxWaveLimit = 500;
}

/// <summary>
/// Returned by GetFirstTimeReward with the milestone wave and the amounts paid for it; it is built
/// at run time and not serialized.
/// </summary>
public class FirstWaveReward
{
    public int WaveNumber;
    public int Mithril;
    public int Coin;
    public float Ore;
}

[System.Serializable]
public class WaveCountReward
{
    /// <summary>
    /// Feeds WaveCountMithrilReward, WaveCountCoinReward and WaveCountOreReward; the ore values are
    /// truncated to int before use.
    /// </summary>
    public int InitWaveCount;
    public int WaveInterval;
    public int InitMirthrilCount;
    public int MirthrilInterval;
    public int InitCoinCount;
    public int CoinInterval;
    public float InitOreCount;
    public float OreInterval;
    public int MaxMithril = 9999;
    public int MAXCoin = 9999;
    public int MAXOre = 9999;
}

[System.Serializable]
public class EnemyData
{
    public SurvialEnemyType type;
    public int num;
    public EnemyData(SurvialEnemyType _type, int _num)
    {
        type = _type;
        num = _num;
    }
}

[System.Serializable]
public class SurvivalData
{
    public float Level;
    public List<EnemyData> EnemyDataList;
    public int EliteNum;
    public float MeleeLoot;
    public float RangeLoot;
    public float PriestLoot;
    public float[] EliteLoot;
    public float[] WeaponLoot;
    public float MithrilLoot;
    public float MithrilNum;
    public float GoldNum;
    public float OreLoot;
    public float OreNum;
    public float TransformLoot;

    
    /// <summary>
    /// Melee picks one of these five types at random and Range one of these three. The bounds
    /// passed to Random.Range below are fixed at these lengths, and the integer overload excludes
    /// the upper bound.
    /// </summary>
    public static ECreatureType[] MeleeTypes = new ECreatureType[]{ECreatureType.SOLDIER_ENEMY,ECreatureType.SLAYER_ENEMY, ECreatureType.SMALL_ELEMENT_AIR,
                                                                    ECreatureType.SMALL_ELEMENT_DARK, ECreatureType.SMALL_ELEMENT_STONE };
    public static ECreatureType[] RangeTypes = new ECreatureType[]{ECreatureType.ARCHER_ENEMY, ECreatureType.RIFLEMAN_ENENMY, ECreatureType.FIREMAGE_ENEMY};
    /// <summary>
    /// Any kind not listed falls back to CREATURE_NONE.
    /// </summary>
    public static ECreatureType ConvertToCreatureType(SurvialEnemyType survivalType)
    {
        switch(survivalType)
        {
            case SurvialEnemyType.Melee:
                return MeleeTypes[Random.Range(0,5)];
            case SurvialEnemyType.Range:
                return RangeTypes[Random.Range(0,3)];
            case SurvialEnemyType.Priest:
                return ECreatureType.PRIEST_ENEMY;
            case SurvialEnemyType.Knight:
                return ECreatureType.SURVIVAL_KNIGHT;
            case SurvialEnemyType.StoneGiant:
                return ECreatureType.SURVIVAL_STONE_GIANT;
            case SurvialEnemyType.AirElemental:
                return ECreatureType.SURVIVAL_AIR_ELEMENTAL;
            case SurvialEnemyType.Dragon:
                return ECreatureType.SURVIVAL_DRAGON;
            case SurvialEnemyType.Archmage:
                return ECreatureType.SURVIVAL_ARCHMAGE;
            default:
                return ECreatureType.CREATURE_NONE;
        }       
    }

    /**************************Loot function************************************/
    public int GetLootWeaponLevel()
    {
        // Draws rand in [0, 1] and walks the cumulative WeaponLoot weights, returning the first
        // index whose running sum exceeds it. For example, weights {0.5, 0.3} with rand 0.6 give
        // 1, and rand 0.9 gives -1 for no drop.
        float rand = Random.Range(0, 1f);
        float loot = 0f;
        for (int i = 0; i < WeaponLoot.Length; i++)
        {
            if (rand < (loot += WeaponLoot[i]))
            {
                return i;
            }            
        }
        return -1;
    }

    public int GetLootMithril()
    {
        // Pays MithrilNum, truncated to int, when the draw falls below MithrilLoot, and 0
        // otherwise.
        float rand = Random.Range(0, 1f);
        return ((rand < MithrilLoot) ? (int)MithrilNum : 0);
    }

    public int GetLootMoney()
    {
        // Gold needs no roll: the truncated GoldNum is returned every time.
        return (int)GoldNum;
    }

    public int GetLootOre()
    {
        float rand = Random.Range(0, 1f);
        return ((rand < OreLoot) ? (int)OreNum : 0);
    }
    /**************************************************************************/
}
[System.Serializable]
public class SurvivalParameter:MonoBehaviour
{
    #region data
    public FirstTimeReward m_FirstTimeReward;
    public WaveCountReward m_WaveCountReward;
    public SurvivalData[] SurvivalData;
    public float LoopWaveLevelIncrease;

    public int NormalEnemyLootMax;
    public int SuperEnemyLootMax;

    public int m_AreanLevelLimit = 1;
    /// <summary>
    /// Waves below LoopStartWave map one-to-one to SurvivalData entries; later waves reuse entries
    /// from index LoopStartWave-1 onward.
    /// </summary>
    public int LoopStartWave = 51;

    #endregion
    public static SurvivalParameter sInstance = null;
    
    /// <summary>
    /// Sums n+1 payments that start at initPrice and grow by intervalPrice each time. For example,
    /// n=2, init 10 and step 5 give 3*10 + 3*2*5/2 = 45.
    /// </summary>
    private int Calculate(int n, int initPrice, int intervalPrice)
    {
        n++;
        return n * initPrice + n * (n - 1) * intervalPrice / 2;
    }

    /// <summary>
    /// Returns 0 before initValue. Otherwise it counts the whole intervals passed, so wave
    /// initValue itself already pays one term. For example, init 10, interval 5 and x 21 give n =
    /// 2, which is three terms.
    /// </summary>
    private int CalculateIncrease(int initValue, int intervalValue, int x, int initPrice, int intervalPrice)
    {
        if (x < initValue)
        {
            return 0;
        }

        int n = (x - initValue) / intervalValue;
        return Calculate(n, initPrice, intervalPrice);
    }

    public int WaveCountMithrilReward(int waveNum)
    {
        int reward = CalculateIncrease(m_WaveCountReward.InitWaveCount, m_WaveCountReward.WaveInterval, waveNum, m_WaveCountReward.InitMirthrilCount, m_WaveCountReward.MirthrilInterval);
        // The cap is applied after the series is summed.
        return Mathf.Min(reward, m_WaveCountReward.MaxMithril);
    }

    public int WaveCountCoinReward(int waveNum)
    {
        int reward = CalculateIncrease(m_WaveCountReward.InitWaveCount, m_WaveCountReward.WaveInterval, waveNum, m_WaveCountReward.InitCoinCount, m_WaveCountReward.CoinInterval);
        return Mathf.Min(reward, m_WaveCountReward.MAXCoin);
    }

    public float WaveCountOreReward(int waveNum)
    {
        // Ore parameters are truncated to int, so fractional InitOreCount or OreInterval parts are
        // dropped, and the capped result is returned as float.
        int reward = CalculateIncrease(m_WaveCountReward.InitWaveCount, m_WaveCountReward.WaveInterval, waveNum, (int)m_WaveCountReward.InitOreCount, (int)m_WaveCountReward.OreInterval);
        return Mathf.Min(reward, m_WaveCountReward.MAXOre);
    }

    //首通奖励
    public FirstWaveReward GetFirstTimeReward(int waveNum, int oldWaveNum)
    {
        // No reward is paid when the wave did not beat the previous best, when the previous best
        // already reached MaxWaveLimit, or when the first milestone is not yet reached.
        if (waveNum <= oldWaveNum || oldWaveNum >= m_FirstTimeReward.MaxWaveLimit || waveNum < m_FirstTimeReward.InitWaveCount)
        {
            return null;
        }

        // The milestone index is the number of whole intervals since InitWaveCount, capped at the
        // last milestone below MaxWaveLimit.
        int MaxInterval = (m_FirstTimeReward.MaxWaveLimit - m_FirstTimeReward.InitWaveCount) / m_FirstTimeReward.WaveInterval;

        int currentInterval = (waveNum - m_FirstTimeReward.InitWaveCount) / m_FirstTimeReward.WaveInterval;

        currentInterval = currentInterval > MaxInterval ? MaxInterval : currentInterval;

        // For an old wave below InitWaveCount, subtracting one extra interval makes the truncating
        // division land at -1 or lower, so milestone 0 still counts as new. For example, init 10,
        // interval 5 and old 8 give (-2-5)/5 = -1, where plain -2/5 would be 0.
        int oldInterval = oldWaveNum - m_FirstTimeReward.InitWaveCount;

        if (oldInterval < 0)
        {
            oldInterval -= m_FirstTimeReward.WaveInterval;
        }

        oldInterval /= m_FirstTimeReward.WaveInterval;

        // Only the highest newly reached milestone is paid, and skipped milestones are not added.
        // For example, init 10, interval 5, old 12 (index 0) and new 27 (index 3) pay index 3 at
        // wave 25.
        if (currentInterval <= oldInterval)
        {
            return null;
        }
        FirstWaveReward reward = new FirstWaveReward();

        reward.WaveNumber = currentInterval * m_FirstTimeReward.WaveInterval + m_FirstTimeReward.InitWaveCount;
        reward.Coin = currentInterval * m_FirstTimeReward.CoinInterval + m_FirstTimeReward.InitCoinCount;
        reward.Mithril = currentInterval * m_FirstTimeReward.MithrilInterval + m_FirstTimeReward.InitMithrilCount;
        reward.Ore = currentInterval * m_FirstTimeReward.OreInterval + m_FirstTimeReward.InitOreCount;

        reward.Coin = Mathf.Min(reward.Coin, m_FirstTimeReward.MaxCoin);
        reward.Mithril = Mathf.Min(reward.Mithril, m_FirstTimeReward.MaxMithril);
        reward.Ore = Mathf.Min(reward.Ore, m_FirstTimeReward.MaxOre);

        return reward;

    }

    public int GetNextTargetWave(int waveNum)
    {
        // Returns the next milestone strictly above waveNum, InitWaveCount before the first
        // milestone, or -1 at or past MaxWaveLimit. For example, init 10, interval 5 and wave 17
        // give 20.
        if (waveNum < m_FirstTimeReward.InitWaveCount)
        {
            return m_FirstTimeReward.InitWaveCount;
        }
        else if (waveNum >= m_FirstTimeReward.MaxWaveLimit)
        {
            return -1;
        }
        else
        {
            int curInterval = (waveNum - m_FirstTimeReward.InitWaveCount) / m_FirstTimeReward.WaveInterval;

            return (curInterval + 1) * m_FirstTimeReward.WaveInterval + m_FirstTimeReward.InitWaveCount;
        }
    }

    public SurvivalData GetSurivalDataByWave(int waveIndex)
    {        
        // Wave numbers start at 1, so wave 1 reads entry 0.
        if(waveIndex < LoopStartWave)
        {
            return SurvivalData[waveIndex-1];
        }
        else
        {
            // From LoopStartWave on, every fifth wave picks one of entries LoopStartWave to
            // LoopStartWave+4 at random, and the other waves reuse entry LoopStartWave-1. For
            // example, with 51, wave 55 uses one of 51–55 and wave 52 uses 50.
            if(waveIndex % 5 == 0)
            {
                int randIndex = Random.Range(0,5);

                return SurvivalData[LoopStartWave + randIndex];
            }
            else
            {
                return SurvivalData[LoopStartWave - 1];
            }
        }
        
    }

}
