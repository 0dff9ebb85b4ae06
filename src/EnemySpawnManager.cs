/*
 * Runs the level's event flow as a singleton. m_TriggerList maps each live event ID to the trigger
 * it is waiting on: first the event's on-trigger, then, after Do, its off-trigger. Update advances
 * at most one event per frame. A finished event is removed and the IDs in its MoveTo list are
 * armed, and the ID "END" closes the battle. Init or restart must run before Update does anything,
 * and Pause, Resume and EndBattle toggle IsActive.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawnManager
{
    private static  EnemySpawnManager ME = new EnemySpawnManager();
    public static  EnemySpawnManager GetInstance()
    {
        return ME;
    }

    private EventParameter m_EventParameter;
    private bool isSpecial;
    private bool IsActive = true;
    Dictionary<string, EnemySpawnTrigger> m_TriggerList=new Dictionary<string,EnemySpawnTrigger>();
    private InfinityLevel mInfinityLevel;
    
    public void Init()
    {
        WaveParam.CleanParallelWave();
        SetWaveParam();

        if (m_EventParameter==null)
        {
            Debug.Log("No waveParameter");
            // Without an EventParameter the manager stays inactive, so Update returns at once.
            IsActive = false;
            return;
        }
  
        IsActive = true;
        initFirstEvent();
    }

    public void restart()
    {
        WaveParam.CleanParallelWave();
        IsActive = true;
        // restart needs the EventParameter loaded by Init; every wave and block is reset before
        // the first events are armed again.
        foreach (WaveParam wave in m_EventParameter.m_WaveParams)
        {
            wave.Restart();
        }

        foreach (BlockParam block in m_EventParameter.m_BlockParams)
        {
            block.Restart();
        }

        m_TriggerList.Clear();

        initFirstEvent();

        if (StreamingManager.sInstance != null)
        {
            StreamingManager.sInstance.Reset();
        }
    }

    public void Update()
    {
        if (!IsActive)
        {
            return;
        }

        // Each entry is an event either waiting to start or running until its off-trigger fires.
        foreach (KeyValuePair<string, EnemySpawnTrigger> kv in m_TriggerList)
        {
            EventParam eventparam = m_EventParameter.Find(kv.Key);

            //触发时间
            if (eventparam.InEvent())  
            {
                eventparam.Update();
            }

            //是否Trigger
            if(kv.Value.check())       
            {
                //Out Event
                if (eventparam.InEvent())
                {
                    //判定事件完成
                    if (eventparam.isEventRealOver())   
                    {
                        // In a special level, a finished wave notifies the InfinityLevel; a
                        // finished block starts a wave and passes each successor ID to
                        // ModifyWaveInfo.
                        if (isSpecial && null != mInfinityLevel)
                        {
                            if (eventparam is WaveParam)
                            {
                                mInfinityLevel.WaveEnd();
                            }
                            else if (eventparam is BlockParam)
                            {
                                mInfinityLevel.BeginWave();
                                foreach (string p in eventparam.MoveTo)
                                {
                                    if (isSpecial)
                                    {
                                        mInfinityLevel.ModifyWaveInfo(p);
                                    }
                                }
                            }
                        }

                        Debug.Log(eventparam.ID + " is over");

                        eventparam.Over();
                        // The loop returns right after changing m_TriggerList, so the enumeration
                        // never continues over a modified dictionary.
                        m_TriggerList.Remove(kv.Key);

                        foreach (string id in eventparam.MoveTo)
                        {
                            initEvent(id);
                        }
                        return;
                    }
                }
                //Init Event
                else                       
                {
                    eventparam.Do();
                    eventparam.m_OffTrigger.init();
                    // The same key now holds the off-trigger, so the next check on this entry
                    // tests for the event's end.
                    m_TriggerList[kv.Key] = eventparam.m_OffTrigger;
                    return;
                }
            }
        }

    }

    public void End()
    {
        clearAll();
    }

    private void clearAll()
    {
        m_TriggerList.Clear();
        // Clearing leaves the manager active, though with no triggers Update has nothing to
        // process.
        IsActive = true;
    }

   

    private void SetWaveParam()
    {
        m_EventParameter = EventParameter.GetInstance();
    }

    private void initFirstEvent()
    {
        // Both entry points are armed; initEvent logs and ignores any ID that is not found in the
        // EventParameter.
        initEvent("wave1");
        initEvent("begin");
    }

    public void EndBattle()
    {
        //胜利结算
        GameWorld.GetInstance().EndBattle();

        //组队协助打关卡奖励
        GameWorld.GetInstance().AssistantInFightingSave();

        IsActive = false;
    }

    public void Pause()
    {
        IsActive = false;
    }

    public void Resume()
    {
        IsActive = true;
    }

    private void initEvent(string eventID)
    {

        // An ID that is already waiting is not armed twice, so two events leading to the same
        // successor add it once.
        if (m_TriggerList.ContainsKey(eventID))
        {

            return;
        }


        // "END" matches in any letter case; after ending the battle, the method still goes on to
        // look the ID up like any other.
        if (eventID.ToUpper().Equals("END"))
        {
            Debug.Log("stage clear");
            EndBattle();
            HUDManager.GetInstance().begainTime = Time.time;
            HUDManager.GetInstance().countBegain = true;
        }

        EventParam eventparam = m_EventParameter.Find(eventID);
        if (eventparam == null)
        {
            Debug.Log("No match ID");
            return;
        }
        eventparam.m_OnTrigger.init();

        m_TriggerList.Add(eventparam.ID, eventparam.m_OnTrigger);
    }

    public bool isInWhichWave(string waveID)
    {
        // True while the ID is armed in either phase, waiting to start or running.
        foreach (string str in m_TriggerList.Keys)
        {
            if (str == waveID)
            {
                return true;
            }
        }

        return false;
    }
    public void SetSpecialLevel(InfinityLevel infinityLevel)
    {
        isSpecial = true;
        mInfinityLevel = infinityLevel;
    }

    public EventParameter GetEventParameter()
    {
        return m_EventParameter;
    }
}
