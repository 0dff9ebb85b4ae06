/*
 * Spawn-wave event data and behavior. WaveInfoParam pairs a spawn point with a creature type,
 * amount and delay. WaveParam drives those points through Do, Update and Over. A static list holds
 * every wave that is currently running, so isEventRealOver on any wave waits for all of them.
 * Enemy-team mode treats the first entry as the leader. When the leaders survive but every member
 * is gone, it respawns the other entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
/// <summary>
/// 勿使用
/// </summary>
public class WaveInfoParam
{
    public ECreatureType    m_EnemyType;
    /// <summary>
    /// A byte, so one entry holds at most 255 enemies.
    /// </summary>
    public byte             m_Amount;
    public float            m_Delay;
    public EnemySpawnPoint  m_Point;
}

[Serializable]
public class WaveParam : EventParam
{
    public List<WaveInfoParam> m_WaveParam;
    /// <summary>
    /// Zero means no cap. Otherwise, each Update turns spawning on or off by comparing the scene's
    /// enemy count with this limit.
    /// </summary>
    public int AmountLimit;
    protected bool inLimit;

    // Enemy Team Setting
    public bool isEnemyTeam;
    private List<Enemy> mLeaderList;
    private List<Enemy> mTeamMemberList;
    private bool needNewEnemy;
    public float lastCheckNewEnemy;
    // Enemy Team End

    // Parallel
    static List<WaveParam> ParallelWaves = new List<WaveParam>();

    public static void CleanParallelWave()
    {
        if(ParallelWaves.Count>0){
            ParallelWaves.Clear();
        }
    }
    // Parallel End

    public override EventParam GetEvent()
    {
        return this;
    }

    public override void Do()
    {
        // Read before base.Do changes it. This way the wave is registered only on the call that
        // moves it into the event.
        bool wasInEventPreviousFrame = IsInEvent;
        base.Do();
        if (isEnemyTeam)
        {
            // The team lists exist only after Do runs with isEnemyTeam set. setLeader and
            // setMenber depend on them.
            mLeaderList = new List<Enemy>();
            mTeamMemberList = new List<Enemy>();

            foreach (WaveInfoParam Wave in m_WaveParam)
            {
                Wave.m_Point.setEnemyTeam(this);
            }

            // Needs at least one entry. The first entry's point always supplies the leader.
            m_WaveParam[0].m_Point.setEnemyLeader();

        }
        if (IsInEvent)
        {
            foreach (WaveInfoParam Wave in m_WaveParam)
            {
                Wave.m_Point.reset();
                Wave.m_Point.setInfo(Wave.m_EnemyType, Wave.m_Delay, Wave.m_Amount, EnemySpawnStatus.ACTIVE);
            }

            if(!wasInEventPreviousFrame && !ParallelWaves.Contains(this)){
                ParallelWaves.Add(this);
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (IsInEvent)
        {
            if (isEnemyTeam) {
        
                UpdateList();

                if (needNewEnemy)
                {
                    needNewEnemy = false;
                    bool isleader = true;

                    // Respawns every entry except the first, so leaders are not spawned again.
                    foreach (WaveInfoParam Wave in m_WaveParam)
                    {
                        if (isleader) {
                            isleader = false;
                        } else {
                            Wave.m_Point.reset();
                            Wave.m_Point.setInfo(Wave.m_EnemyType, Wave.m_Delay, Wave.m_Amount, EnemySpawnStatus.ACTIVE);
                        }
                    }
                }
                
            }
            else if (AmountLimit != 0)
            {
                
                // With AmountLimit 10 and 7 enemies, every point is re-enabled. With 10 or more
                // enemies, every point is disabled.
                if (GameScene.GetInstance().GetEnemies().Count < AmountLimit)
                {
                    //reset everything
                    foreach (WaveInfoParam Wave in m_WaveParam)
                    {
                        Wave.m_Point.resetSpawned();
                        Wave.m_Point.m_ESpawnStatus = EnemySpawnStatus.ACTIVE;
                    }
                }
                else if (GameScene.GetInstance().GetEnemies().Count >= AmountLimit)
                {
                    //disable everything
                    foreach (WaveInfoParam Wave in m_WaveParam)
                    {
                        Wave.m_Point.resetSpawned();
                        Wave.m_Point.m_ESpawnStatus = EnemySpawnStatus.INACTIVE;
                    }
                }
                
            }
        }

        // Spawn points advance every frame, even outside the event.
        foreach (WaveInfoParam Wave in m_WaveParam)
        {
            Wave.m_Point.UpdateSpawn();
        }
    }

    public override void Over()
    {
        base.Over();

        // Points stay disabled at the end only for capped waves.
        if (AmountLimit != 0)
        {
            foreach (WaveInfoParam Wave in m_WaveParam)
            {
                Wave.m_Point.m_ESpawnStatus = EnemySpawnStatus.INACTIVE;
            }
        }
        if (ParallelWaves.Contains(this))
        {
            ParallelWaves.Remove(this);
        }
    }

    bool isOver(){
        foreach (WaveInfoParam Wave in m_WaveParam)
        {
            if (!Wave.m_Point.isOver)
            {
                return false;
            }
        }

        return true;
    }

    public override bool isEventRealOver()
    {
        // Checks every running wave, not only this one. An empty list counts as over.
        foreach (WaveParam Wave in WaveParam.ParallelWaves)
        {
            if (!Wave.isOver())
            {
                return false;
            }
        }
        return true;
    }

    public bool CanAddPriest(EnemySpawnPoint point)
    {
        foreach (WaveInfoParam Wave in m_WaveParam)
        {
            if (Wave.m_Point == point)
            {
                // A point that this wave does not use returns true. A point it uses allows a
                // priest only when that entry already spawns priests.
                return (Wave.m_EnemyType == ECreatureType.PRIEST_ENEMY);
            }
        }
        return true;
    }

    public bool AddEnemyInSuvival(ECreatureType creatureType, EnemySpawnPoint point, int Amout = 1)
    {
        bool added = false;
        foreach (WaveInfoParam Wave in m_WaveParam)
        {
            if (Wave.m_Point == point)
            {
                if (creatureType == Wave.m_EnemyType)
                {
                    // Same point and same type: the amount grows by one and the delay becomes 2.
                    // The same point with another type is refused. An unknown point gets a new
                    // entry with amount 1 and delay -1.
                    Wave.m_Amount++;
                    Wave.m_Delay = 2f;
                    added = true;
                    return added;
                }
                else
                {
                    return false;
                }
            }
        }
        WaveInfoParam waveInfoParam = new WaveInfoParam();
        waveInfoParam.m_EnemyType = creatureType;
        waveInfoParam.m_Amount = 1;
        waveInfoParam.m_Delay = -1;
        waveInfoParam.m_Point = point;

        m_WaveParam.Add(waveInfoParam);
        return true;
    }

    public void UpdateToEnemyTeam()
    {
        isEnemyTeam = true;
    }

    public void setLeader(Enemy leader)
    {
        if (leader != null)
        {
            mLeaderList.Add(leader);
        }
    }

    public void setMenber(Enemy menber)
    {
        if (menber != null)
        {
            mTeamMemberList.Add(menber);
        }
    }

    private void UpdateList()
    {
        // At most one dead leader and one dead member are removed per call. The break is required,
        // because removing from a list during foreach would make the next iteration throw.
        foreach (Enemy leader in mLeaderList)
        {
            if (!leader.InPlayingState())
            {
                mLeaderList.Remove(leader);
                break;
            }
        }

        foreach (Enemy menber in mTeamMemberList)
        {
            if (!menber.InPlayingState())
            {
                mTeamMemberList.Remove(menber);
                break;
            }
        }

        //wait for new enemy next time
        if (needNewEnemy)
        {
        }
        else if (mLeaderList.Count > 0 && mTeamMemberList.Count == 0 && Time.time - lastCheckNewEnemy > 1f)
        {
            lastCheckNewEnemy = Time.time;
            needNewEnemy = true;
        }
    }
}
