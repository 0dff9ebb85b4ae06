/*
 * Base event lifecycle shared by event subclasses. Do marks the event active and shows its
 * on-collision objects. Over marks it inactive, re-initialises both spawn triggers, hides the
 * off-collision objects, points the HUD compass onward and unlocks listed chests. Restart resets
 * the flag and triggers. Subclasses read IsInEvent through the protected field or InEvent.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class EventParam
{
    public string ID;
    public List<string> MoveTo;//这是一个事件的List，并不是指触发器的
    public EnemySpawnTrigger m_OnTrigger;
    public EnemySpawnTrigger m_OffTrigger;
    protected bool IsInEvent;
    public CollisionGroup m_OnCollisionList;
    public CollisionGroup m_OffCollisionList;

    //点击时可能会产生开入开出门表现。
    public List<ChestEntity> ChestList;
    public ESpawnTriggerGetIn CompassTo;

    /// <summary>
    /// 保留字段，子类内部用。
    /// </summary>
    public GameEventEditor.CommonGameEvent mEventType {get; set;}

    public virtual EventParam GetEvent()
    {
        return this;
    }

    public virtual void Do()
    {
        IsInEvent = true;
        if (m_OnCollisionList != null && m_OnCollisionList.m_Collisions != null)
        {
            foreach (UnityEngine.GameObject collisionObj in m_OnCollisionList.m_Collisions)
            {
                collisionObj.SetActive(true);
            }
        }
    }
    public virtual void Update()
    {

    }
    /// <summary>
    /// Off-collision objects are hidden before the compass is chosen, and the compass wakes only
    /// when that group is non-empty.
    /// </summary>
    public virtual void Over()
    {
        IsInEvent = false;
        m_OnTrigger.init();
        m_OffTrigger.init();

        if (m_OffCollisionList != null && m_OffCollisionList.m_Collisions != null)
        {
            foreach (UnityEngine.GameObject collision in m_OffCollisionList.m_Collisions)
            {
                collision.SetActive(false);
            }
            //传送点没有刷出。
            if (m_OffCollisionList.m_Collisions.Count != 0)
            {
                // CompassTo takes priority; otherwise MoveTo ids are looked up in order and the
                // first event whose on-trigger has a position trigger is used. Example: with
                // MoveTo holding a and b, where a is not found, b's position trigger is shown.
                if (CompassTo != null)
                {
                    HUDManager.GetInstance().AwakeCompass(CompassTo);
                }
                else if (MoveTo.Count > 0)
                {
                    foreach (string moveToId in MoveTo)
                    {
                        EventParam btParam = EnemySpawnManager.GetInstance().GetEventParameter().Find(moveToId);
                        ESpawnTriggerGetIn triForCompass = null;
                        if (btParam != null)
                        {
                            triForCompass = btParam.m_OnTrigger.m_PositionTrigger;
                        }
                        if (triForCompass != null)
                        {
                            HUDManager.GetInstance().AwakeCompass(triForCompass);
                            break;
                        }
                    }
                }
            }
        }
        if(ChestList != null && ChestList.Count > 0)
        {
            foreach (ChestEntity chest in ChestList)
            {
                // A chest carrying ChestRandomScript has both its poor and rich ChestEntity
                // variants made openable, as well as itself.
                if (chest != null && chest.gameObject.GetComponent<ChestRandomScript>() != null)
                {
                    chest.gameObject.GetComponent<ChestRandomScript>().poor.GetComponent<ChestEntity>().IsCanOpen = true;
                    chest.gameObject.GetComponent<ChestRandomScript>().rich.GetComponent<ChestEntity>().IsCanOpen = true;
                }
                if (chest != null)
                {
                    chest.IsCanOpen = true;
                }
            }
        }
    }

    public virtual void Restart()
    {
        IsInEvent = false;
        m_OnTrigger.init();
        m_OffTrigger.init();
        // Collision objects and chests are left as they are; only the flag, triggers and compass
        // target are reset.
        if (CompassTo != null)
        {
            CompassTo.disTouched();
        }
    }

    public virtual bool isEventRealOver()
    {
        return true;
    }

    public bool InEvent()
    {
        return IsInEvent;
    }

    public void DisInEvent()
    {
        IsInEvent = false;
    }
}

/// <summary>
/// mName应该没啥用了，因为M_Collision数组里面的GameObject是具体的摆放到场景里面的东西。
/// 之前还有资源机制的，总觉得太麻烦了。
/// </summary>
[System.Serializable]
public class CollisionGroup
{
    public string m_Name;
    public List<UnityEngine.GameObject> m_Collisions;
    public string beginId;
    public string endId;
}
