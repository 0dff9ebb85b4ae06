/*
 * Turns a wave definition into a team that re-arms its spawn points. The constructor copies the
 * wave's fields, and Do registers the team with the first spawn point and arms every point. Update
 * prunes enemies that have left the playing state, then re-arms all points when leaders remain but
 * no members do.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyTeam : WaveParam
{
    List<Enemy> mLeaderList = new List<Enemy>();
    List<Enemy> mTeamMemberList = new List<Enemy>();

    /// <summary>
    /// Copies each field from the source wave and marks the result as an enemy team.
    /// </summary>
    public EnemyTeam(WaveParam waveParam)
    {
        AmountLimit = waveParam.AmountLimit;
        ID = waveParam.ID;
        m_OffCollisionList = waveParam.m_OffCollisionList;
        m_OffTrigger = waveParam.m_OffTrigger;
        m_OnCollisionList = waveParam.m_OnCollisionList;
        m_OnTrigger = waveParam.m_OnTrigger;
        m_WaveParam = waveParam.m_WaveParam;
        MoveTo = waveParam.MoveTo;
        isEnemyTeam = true;
    }

    void Start()
    {

    }

    /// <summary>
    /// Does not call base.Do, so IsInEvent is not set here and points are armed only if it is
    /// already true; m_WaveParam needs at least one entry.
    /// </summary>
    public override void Do()
    {
        Debug.Log("SUCCess ENEMY TEAM !!!!! LOL");
        m_WaveParam[0].m_Point.setEnemyTeam(this);
        if (IsInEvent)
        {
            foreach (WaveInfoParam param in m_WaveParam)
            {
                param.m_Point.reset();
                param.m_Point.setInfo(param.m_EnemyType, param.m_Delay, param.m_Amount, EnemySpawnStatus.ACTIVE);
            }
        }
    }

    public override void Restart()
    {
        base.Restart();
    }

    public override void Over()
    {
        base.Over();
    }

    public override void Update()
    {
        UpdateList();
        if (IsInEvent)
        {
            if (mLeaderList.Count > 0 && mTeamMemberList.Count == 0)
            {
                foreach (WaveInfoParam param in m_WaveParam)
                {
                    param.m_Point.reset();
                    param.m_Point.setInfo(param.m_EnemyType, param.m_Delay, param.m_Amount, EnemySpawnStatus.ACTIVE);
                }
            }
        }
    }

    /// <summary>
    /// Removes at most one non-playing enemy per list per call; the break is needed because
    /// removing inside foreach makes the enumerator throw.
    /// </summary>
    private void UpdateList()
    {
        foreach (Enemy enemy in mLeaderList)
        {
            if (!enemy.InPlayingState())
            {
                mLeaderList.Remove(enemy);
                break;
            }
        }
        foreach (Enemy enemy in mTeamMemberList)
        {
            if (!enemy.InPlayingState())
            {
                mTeamMemberList.Remove(enemy);
                break;
            }
        }
    }
}
