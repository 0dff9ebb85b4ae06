using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point that spawns m_Amount enemies of m_CreatureType while ACTIVE, one every m_Delay seconds
/// (a negative delay waits a random 0.1 to 1.1 s), then turns OVER. It is over once everything is
/// spawned and none of its enemies is still in the fight (playing, or not yet shown after its
/// birth). The wave (WaveParam) ticks it by UpdateSpawn.
/// </summary>
public class EnemySpawnScript : MonoBehaviour
{
    public ECreatureType m_CreatureType;
    public EnemySpawnStatus m_ESpawnStatus = EnemySpawnStatus.INACTIVE;
    public float m_Delay = -1f;
    public byte m_Amount;

    // Elites spawned since the battle or survival wave began; reset by GameWorld and InfinityLevel.
    public static int sEliteSpawned;

    protected byte m_EnemySpawned;
    protected float lastTime;
    protected float mWaitTime;
    protected List<Enemy> m_SpawnedEnemyList = new List<Enemy>();
    protected WaveParam mEnemyTeam;
    protected bool mIsLeaderPoint;

    public bool isOver
    {
        get
        {
            if (m_ESpawnStatus != EnemySpawnStatus.OVER)
            {
                return false;
            }
            return !m_SpawnedEnemyList.Exists(InFight);
        }
    }

    public void setInfo(ECreatureType type, float delay, byte amount, EnemySpawnStatus status)
    {
        m_CreatureType = type;
        m_Delay = delay;
        m_Amount = amount;
        m_ESpawnStatus = status;
        lastTime = Time.time;
        mWaitTime = NextWaitTime();
    }

    public void reset()
    {
        m_EnemySpawned = 0;
        m_SpawnedEnemyList.Clear();
        m_ESpawnStatus = EnemySpawnStatus.INACTIVE;
        lastTime = Time.time;
    }

    /// <summary>
    /// Forgets the spawned enemies that are out of the fight; the count spawned is kept.
    /// </summary>
    public void resetSpawned()
    {
        m_SpawnedEnemyList.RemoveAll(enemy => !InFight(enemy));
    }

    private static bool InFight(Enemy enemy)
    {
        return enemy.InPlayingState() || (!enemy.IsVisibleAfterBorn && !enemy.IsDead() && enemy.GetObject() != null);
    }

    public void setEnemyTeam(WaveParam team)
    {
        mEnemyTeam = team;
    }

    /// <summary>
    /// Enemies from this point lead the team; the team's other points spawn its members.
    /// </summary>
    public void setEnemyLeader()
    {
        mIsLeaderPoint = true;
    }

    public void UpdateSpawn()
    {
        if (m_ESpawnStatus != EnemySpawnStatus.ACTIVE)
        {
            return;
        }
        if (m_EnemySpawned < m_Amount && Time.time - lastTime > mWaitTime)
        {
            Spawn(InfinityLevel.sInstance != null && randomElite());
        }
        if (m_EnemySpawned >= m_Amount)
        {
            m_ESpawnStatus = EnemySpawnStatus.OVER;
        }
    }

    protected virtual Transform GetSpawnPoint()
    {
        return transform;
    }

    public Enemy Spawn(bool isElite)
    {
        m_EnemySpawned++;
        lastTime = Time.time;
        mWaitTime = NextWaitTime();

        Transform point = GetSpawnPoint();
        GameObject go = ObjectPool.sGetInstance().Allocate(ResDatabase.GetInstance().Get(m_CreatureType), point.position, point.rotation);
        Enemy enemy = GameWorld.GetInstance().CreateCreatureWithGameObject(point.position, point.rotation, m_CreatureType, go) as Enemy;
        if (enemy == null)
        {
            return null;
        }
        if (isElite)
        {
            sEliteSpawned++;
            enemy.IsParameterImproved = true;
            enemy.UpdateCreatureAbilities();
            enemy.UpgradeToElite();
        }
        m_SpawnedEnemyList.Add(enemy);

        if (mEnemyTeam != null && mEnemyTeam.isEnemyTeam)
        {
            if (mIsLeaderPoint)
            {
                mEnemyTeam.setLeader(enemy);
            }
            else
            {
                mEnemyTeam.setMenber(enemy);
            }
        }
        return enemy;
    }

    /// <summary>
    /// Whether the next enemy may be an elite: the level's (or survival wave's) elite cap is not
    /// reached, the level is past CreatureParameter.NoEliteLevel, and a coin flip.
    /// </summary>
    public bool randomElite()
    {
        int maxElite;
        if (InfinityLevel.sInstance != null)
        {
            maxElite = InfinityLevel.sInstance.CurrentSurvivalData.EliteNum;
        }
        else
        {
            LevelSetting setting = GameWorld.GetInstance().LevelSetting;
            if (setting == null || setting.LevelId < CreatureParameter.GetInstance().NoEliteLevel)
            {
                return false;
            }
            maxElite = setting.m_MaxEliteNumber;
        }
        return sEliteSpawned < maxElite && Random.value < 0.5f;
    }

    private float NextWaitTime()
    {
        return m_Delay < 0 ? Random.value + 0.1f : m_Delay;
    }
}
