/*
 * Decides whether a spawn may fire. check blocks on the time since init, then on the live enemy
 * count, and only when both pass does it enable the position trigger and defer to its check. init
 * must run first: it stamps the start time, resets the trigger, and turns the location gate off if
 * no trigger is assigned.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemySpawnTrigger 
{
    public float m_Delay; // delay between each spawn
    public Byte m_Amount; // can not trigger when enemy amount over this amount
    public bool m_UseLocationTrigger;
    public bool m_UseAmount;
    float lastTime;
    public ESpawnTriggerGetIn m_PositionTrigger; 

    public EnemySpawnTrigger()
    {

    }

    public bool check()
    {
        // lastTime is set only in init, so this wait is counted from the last init call, not from
        // the last spawn.
        if(Time.time-lastTime<m_Delay)
        {
            if(m_UseLocationTrigger)
            {
                // While blocked, the trigger is made untouchable and reset, so it cannot be
                // activated early.
                m_PositionTrigger.CanBeTouched = false;
                m_PositionTrigger.disTouched();
            }
            return false;
        }

        // Count must not exceed m_Amount: with m_Amount 5, six enemies block the spawn and five
        // let it pass.
        if (m_UseAmount && GameScene.GetInstance().GetEnemies().Count > m_Amount) 
        {
            if (m_UseLocationTrigger)
            {
                m_PositionTrigger.CanBeTouched = false;
                m_PositionTrigger.disTouched();
            }
            return false;
        }

        if(m_UseLocationTrigger)
        {
            m_PositionTrigger.CanBeTouched = true;
        }
        if(m_UseLocationTrigger&&!m_PositionTrigger.check())
        {
            return false;
        }
          

        return true;
    }

    public void init()
    {
        lastTime = Time.time;
        if (m_UseLocationTrigger)
        {
            if(m_PositionTrigger == null)
            {
                Debug.LogError("No Trigger!!!");
                // Turning the flag off stops check from calling into the missing trigger.
                m_UseLocationTrigger = false;
            }
            else 
            {
                m_PositionTrigger.disTouched();
            }
        }
    }
}
