/*
 * Holds a level's scripted events, which are wave events and block events, and edits the graph
 * they form. Each event has an ID and a MoveTo list naming the IDs of the events that follow it.
 * Code elsewhere reaches the scene-wide instance through GetInstance. IDList and mEventMoveToList
 * are caches derived from the two event lists: creatIDList rebuilds the IDs, and
 * RefreshEventMoveToList turns every MoveTo entry into one edge object, which getEventRelation
 * reads to classify a pair of events. Editing methods change the MoveTo lists or the event lists
 * and then rebuild these caches; other methods link collision groups to events and total enemy
 * counts over the waves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class EventParameter : MonoBehaviour {
    /// <summary>
    /// Wave events: Find searches these before blocks, and they are the only source for the
    /// enemy-count methods.
    /// </summary>
    public List<WaveParam> m_WaveParams;
    public List<BlockParam> m_BlockParams;

    // Event list.
    public List<string> IDList;

    /// <summary>
    /// Flat copy of every MoveTo entry; it goes stale when a MoveTo list changes until
    /// RefreshEventMoveToList runs, which each editing method here calls at its end.
    /// </summary>
    public List<EventMoveTo> mEventMoveToList;

    /// <summary>
    /// Cached instance, set by Awake or on demand by GetInstance. Unity's == treats a destroyed
    /// object as null, so once the cached object is destroyed GetInstance looks up the tagged
    /// object again.
    /// </summary>
    private static EventParameter me = null;
    
    /// <summary>
    /// Returns the cached instance, otherwise the EventParameter on the object tagged
    /// "EventParams"; logs and returns null when there is none.
    /// </summary>
    public static EventParameter GetInstance() {
        if ( me != null ) {
            return me;
        }

        GameObject obj = GameObject.FindWithTag( "EventParams" );
        if ( obj != null ) {
            me = obj.GetComponent<EventParameter>();
        }

        if ( me == null ) {
            Debug.Log( "No WaveParam" );
            return null;
        }
        return me;
    }

    private void Awake() {
        me = this;
    }

    /// <summary>
    /// Applies the delay to every block event whose ID is not exactly equal to exclude; wave events
    /// are left untouched.
    /// </summary>
    public void SetDelayTime( float delay, string exclude ) {
        foreach ( BlockParam item in m_BlockParams ) {
            if ( item.ID != exclude )
                item.SetDelayTime( delay );
            else
                continue;
        }
    }

    /// <summary>
    /// 建立事件列表
    /// </summary>
    public void creatIDList () 
    {
        // The list is rebuilt in place, so existing references to it stay valid. IDs go in waves
        // first, then blocks, and duplicates are kept.
        if ( IDList == null ) 
        {
            IDList = new List<string> ();
        }
        else 
        {
            IDList.Clear ();
        }
        foreach ( WaveParam item in m_WaveParams ) 
        {
            IDList.Add(item.ID);
        }
        foreach (BlockParam item in m_BlockParams) {
            IDList.Add(item.ID);
        }
    }

    /// <summary>
    /// Each MoveTo entry becomes one edge, "END" entries from ToTheEnd included; an event with
    /// three entries yields three edges. Every ID in IDList must resolve through Find, so IDList
    /// has to be current before this runs.
    /// </summary>
    public void RefreshEventMoveToList() {
        if (mEventMoveToList == null) {
            mEventMoveToList = new List<EventMoveTo>();
        } else {
            mEventMoveToList.Clear();
        }

        foreach (string thisEvent in IDList) {
            foreach (string nextEvent in Find(thisEvent).MoveTo) {
                mEventMoveToList.Add(new EventMoveTo(thisEvent, nextEvent));
            }
        }
    }

    /// <summary>
    /// 尋找事件
    /// </summary>
    public EventParam Find (string ID) 
    {
        // Matches IDs exactly and case-sensitively, checking waves before blocks; the first match
        // wins, so a block that shares a wave's ID is never returned. Returns null when nothing
        // matches.
        foreach ( WaveParam item in m_WaveParams ) 
        {
            if (ID == item.ID) 
            {
                return item;
            }
        }
        foreach ( BlockParam item in m_BlockParams ) 
        {
            if ( ID == item.ID ) 
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as Find, but over waves only.
    /// </summary>
    public WaveParam FindWave (string ID) {
            foreach ( WaveParam item in m_WaveParams ) {
            if (ID == item.ID) {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Classifies the pair from the edges, comparing IDs case-insensitively. It returns NEXT when
    /// theEvent moves to target, LAST when target moves to theEvent, LOOP when both hold, and NONE
    /// when neither holds or either argument is null. Example: with only the edge A→B, ("a","B")
    /// gives NEXT and ("B","A") gives LAST. For an event paired with itself, one self-edge sets
    /// both flags, so the result is LOOP or NONE.
    /// </summary>
    public EventRelation getEventRelation(string theEvent, string target) {

        bool thisNext = false;
        bool tarNext = false;

        // The edge list is built here only when it is missing, not refreshed, so anything that
        // changes a MoveTo list must refresh before asking.
        if (null == mEventMoveToList) {
            RefreshEventMoveToList();
        }

        if (target != null && theEvent != null) {
            foreach (EventMoveTo moveTo in mEventMoveToList) {
                if (moveTo.thisEvent.ToUpper().Equals(theEvent.ToUpper()) && moveTo.nextEvent.ToUpper().Equals(target.ToUpper())) {
                    thisNext = true;
                }
                if (moveTo.nextEvent.ToUpper().Equals(theEvent.ToUpper()) && moveTo.thisEvent.ToUpper().Equals(target.ToUpper())) {
                    tarNext = true;
                }
            }

            if (thisNext) {
                if (tarNext) {
                    return EventRelation.LOOP;
                }
                else {
                    return EventRelation.NEXT;
                }
            }
            else {
                if (tarNext) {
                    return EventRelation.LAST;
                }
                else {
                    return EventRelation.NONE;
                }
            }
        }
        return EventRelation.NONE;
    }

    /// <summary>
    /// Adds or removes the directed edges needed to turn the current relation into the requested
    /// one, then rebuilds the edge list. Relations are read from thisEvent's side: NEXT means
    /// thisEvent→target.
    /// </summary>
    public void ChangeEventRelation(string thisEvent, string target, EventRelation _eventRelation) {
        // An event paired with itself has only one possible edge, and that edge reads as LOOP, so
        // any request other than NONE is turned into LOOP.
        if (thisEvent == target && _eventRelation != EventRelation.NONE) {
            _eventRelation = EventRelation.LOOP;
        }

        if (_eventRelation == getEventRelation(thisEvent, target)) {
            return;
        }

        // Example: the current relation is LAST (target→thisEvent) and NEXT is requested, so the
        // code adds thisEvent→target and deletes target→thisEvent, leaving only the forward edge.
        switch (getEventRelation(thisEvent, target)) {
            case EventRelation.LAST:
                switch (_eventRelation) {
                    case EventRelation.LOOP:
                        AddRelation(thisEvent, target);
                        break;
                    case EventRelation.NEXT:
                        // 轉換
                        AddRelation(thisEvent, target);
                        DeleteRelation(target, thisEvent);
                        break;
                    case EventRelation.NONE:
                        DeleteRelation(target, thisEvent);
                        break;
                }
                break;

            case EventRelation.LOOP:
                switch (_eventRelation) {
                    case EventRelation.LAST:
                        DeleteRelation(thisEvent, target);
                        break;
                    case EventRelation.NEXT:
                        DeleteRelation(target, thisEvent);
                        break;
                    case EventRelation.NONE:
                        DeleteRelation(thisEvent, target);
                        DeleteRelation(target, thisEvent);
                        break;
                }
                break;

            case EventRelation.NEXT:
                switch (_eventRelation) {
                    case EventRelation.LAST:
                        // 轉換
                        AddRelation(target, thisEvent);
                        DeleteRelation(thisEvent, target);
                        break;
                    case EventRelation.LOOP:
                        AddRelation(target, thisEvent);
                        break;
                    case EventRelation.NONE:
                        DeleteRelation(thisEvent, target);
                        break;
                }
                break;

            case EventRelation.NONE:
                switch (_eventRelation) {
                    case EventRelation.LAST:
                        AddRelation(target, thisEvent);
                        break;
                    case EventRelation.LOOP:
                        // A self-pair needs a single edge; adding both would put a duplicate entry
                        // in MoveTo.
                        if (target == thisEvent) {
                            AddRelation(thisEvent, target);
                        }
                        else {
                            AddRelation(target, thisEvent);
                            AddRelation(thisEvent, target);
                        }
                        break;
                    case EventRelation.NEXT:
                        AddRelation(thisEvent, target);
                        break;
                }
                break;
        }
        // Rebuilds the edges so later getEventRelation calls see the change.
        RefreshEventMoveToList();
    }

    /// <summary>
    /// Either appends an "END" entry to thisEvent's MoveTo without checking for an existing one, or
    /// removes the first entry that matches "END" case-insensitively.
    /// </summary>
    public void ToTheEnd(string thisEvent, bool isToTheEnd = true) {
        if (isToTheEnd) {
            Find(thisEvent).MoveTo.Add("END");
        }
        else {
            foreach (string moveTo in Find(thisEvent).MoveTo) {
                if (moveTo.ToUpper().Equals("END")) {
                    Find(thisEvent).MoveTo.Remove(moveTo);
                    // The break must follow Remove, because going on to enumerate a List<T> after
                    // changing it throws InvalidOperationException.
                    break;
                }
            }
        }
        RefreshEventMoveToList();
    }

    /// <summary>
    /// Case-insensitive lookup in IDList, which is built on first use; a list that already exists
    /// is not rebuilt here, so it reflects the last creatIDList call.
    /// </summary>
    public bool HasSameID(string id) {
        if(IDList == null)
        {
            creatIDList();
        }
        foreach (string item in IDList) 
        {
            if (id.ToUpper().Equals(item.ToUpper())) 
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Removes the first wave and the first block whose ID matches exactly. It then removes, from
    /// each remaining event, the first MoveTo entry that matches the ID case-insensitively, and
    /// finally rebuilds both caches.
    /// </summary>
    public void DeleteEvent(string id) {
        foreach (WaveParam item in m_WaveParams) {
            if(item.ID == id)
            {
                m_WaveParams.Remove(item);
                break;
            }

        }
        foreach (BlockParam item in m_BlockParams) {
            if (item.ID == id) {
                m_BlockParams.Remove(item);
                break;
            }

        }
        foreach (WaveParam item in m_WaveParams)
        {
            foreach (string nextId in item.MoveTo) {
                if(nextId.ToUpper().Equals(id.ToUpper()))
                {
                    item.MoveTo.Remove(nextId);
                    break;
                }
            }
        }
        foreach (BlockParam item in m_BlockParams) {
            foreach (string nextId in item.MoveTo) {
                if (nextId.ToUpper().Equals(id.ToUpper())) {
                    item.MoveTo.Remove(nextId);
                    break;
                }
            }
        }
        creatIDList();
        RefreshEventMoveToList();
    }
    /// <summary>
    /// Creates a block event whose triggers and lists start out empty rather than null. The ID is
    /// not checked for uniqueness, and Find returns the first match, so a block that reuses an
    /// existing wave's or earlier block's ID cannot be reached through Find.
    /// </summary>
    public void AddNewEvent (string id) {
        BlockParam item = new BlockParam();
        item.m_OffTrigger = new EnemySpawnTrigger();
        item.m_OnTrigger = new EnemySpawnTrigger();
        item.m_BlockParam = new List<BlockInfoParam>();
        item.MoveTo = new List<string>();
        item.ID = id;

        m_BlockParams.Add(item);

        creatIDList();
        RefreshEventMoveToList();
    }
    /// <summary>
    /// Wave counterpart of AddNewEvent, with the same lack of an ID check.
    /// </summary>
    public void AddNewWave (string id) {
        WaveParam item = new WaveParam();
        item.m_OffTrigger = new EnemySpawnTrigger ();
        item.m_OnTrigger = new EnemySpawnTrigger ();
        item.m_WaveParam = new List<WaveInfoParam>();
        item.MoveTo = new List<string>();
        item.ID = id;
        
        m_WaveParams.Add(item);
        creatIDList();
        RefreshEventMoveToList();
    }
    /// <summary>
    /// Appends without a duplicate check; thisEvent must resolve through Find.
    /// </summary>
    private void AddRelation(string thisEvent, string target) {
        Find(thisEvent).MoveTo.Add(target);
    }

    /// <summary>
    /// Removes only the first entry equal to target, compared exactly and case-sensitively; the
    /// break also stops enumeration of the list right after Remove.
    /// </summary>
    private void DeleteRelation(string thisEvent, string target) {
        foreach (string nextId in Find(thisEvent).MoveTo) {
            if (nextId == target) {
                Find(thisEvent).MoveTo.Remove(nextId);
                break;
            }
        }
    }

    /// <summary>
    /// Groups registered through AddCollisionGroup; the field stays null until the first add, and
    /// Restart walks it.
    /// </summary>
    public List<CollisionGroup> mCollisionsList;
    public void AddCollisionGroup(CollisionGroup collisionGroup)
    {
        if (mCollisionsList == null)
        {
            mCollisionsList = new List<CollisionGroup>();
        }

        mCollisionsList.Add(collisionGroup);
    }

    /// <summary>
    /// Moves one end of a collision group to event id: isBegin selects the on-collision link (the
    /// beginId side), otherwise the off-collision link (the endId side). The event the group
    /// currently names is unlinked first and the new one linked after; an empty string on either
    /// side means no event. The group's own IDs are not changed here.
    /// </summary>
    public void UpdateEventCollision(CollisionGroup collisionGroup, string id, bool isBegin)
    {
        if (isBegin)
        {
            if (collisionGroup.beginId != string.Empty)
            {
                Find(collisionGroup.beginId).m_OnCollisionList = null;
            }

            if (id != string.Empty)
            {
                Find(id).m_OnCollisionList = collisionGroup;
            }
        }
        else
        {
            if (collisionGroup.endId != string.Empty)
            {
                Find(collisionGroup.endId).m_OffCollisionList = null;
            }

            if (id != string.Empty)
            {
                Find(id).m_OffCollisionList = collisionGroup;
            }
        }
    }

    /// <summary>
    /// Relinks both events the group currently names, skipping any empty ID.
    /// </summary>
    public void UpdateEventCollision(CollisionGroup collisionGroup)
    {
        if (collisionGroup.beginId != string.Empty)
        {
            Find(collisionGroup.beginId).m_OnCollisionList = collisionGroup;
        }

        if (collisionGroup.endId != string.Empty)
        {
            Find(collisionGroup.endId).m_OffCollisionList = collisionGroup;
        }
    }

    /// <summary>
    /// Reused on every call: callers receive this same instance, and the next GetAllEnemyType call
    /// replaces its contents.
    /// </summary>
    Dictionary<ECreatureType, int> mCreatures = new Dictionary<ECreatureType, int>();
    private Dictionary<ECreatureType, int> mTemp = new Dictionary<ECreatureType, int>();
    /// <summary>
    /// For each enemy type, returns the largest amount any single wave uses, after summing that
    /// type's entries within each wave. Example: wave 1 has entries of 3 and 2 for a type (5 in
    /// all) and wave 2 has 4, so the result for that type is 5. Block events are not counted.
    /// </summary>
    public Dictionary<ECreatureType, int> GetAllEnemyType () {
        mCreatures.Clear();
        foreach (WaveParam wave in m_WaveParams) {
            mTemp.Clear();
            foreach (WaveInfoParam waveInfo in wave.m_WaveParam) {
                if (!mTemp.ContainsKey(waveInfo.m_EnemyType)) {
                    mTemp.Add(waveInfo.m_EnemyType, 0);
                }
                mTemp[waveInfo.m_EnemyType] += waveInfo.m_Amount;
            }
            foreach (KeyValuePair<ECreatureType, int> creatureInfo in mTemp) {
                if (!mCreatures.ContainsKey(creatureInfo.Key)) {
                    mCreatures.Add(creatureInfo.Key, creatureInfo.Value);
                }
                else if (mCreatures[creatureInfo.Key] < creatureInfo.Value) {
                    mCreatures[creatureInfo.Key] = creatureInfo.Value;
                }
            }
        }

        return mCreatures;
    }

    public int GetWholeEnemyNumber() {
        int num = 0;
        foreach (WaveParam wave in m_WaveParams) {
            foreach (WaveInfoParam waveInfo in wave.m_WaveParam) {
                // Depends on the enum's declaration order: counts types from SOLDIER_ZOMBIE to
                // LICH_ZOMBIE and from KNIGHT to SURVIVAL_ARCHMAGE, both inclusive, and skips all
                // others.
                if (waveInfo.m_EnemyType >= ECreatureType.SOLDIER_ZOMBIE && waveInfo.m_EnemyType <= ECreatureType.LICH_ZOMBIE) {
                    num += waveInfo.m_Amount;
                }
                else if (waveInfo.m_EnemyType >= ECreatureType.KNIGHT && waveInfo.m_EnemyType <= ECreatureType.SURVIVAL_ARCHMAGE) {
                    num += waveInfo.m_Amount;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Counts only the SOLDIER_ZOMBIE to LICH_ZOMBIE range, the first of the two ranges
    /// GetWholeEnemyNumber uses.
    /// </summary>
    public int GetWholeHumanEnemyNumber() {
        int num = 0;
        foreach (WaveParam wave in m_WaveParams) {
            foreach (WaveInfoParam waveInfo in wave.m_WaveParam) {
                if (waveInfo.m_EnemyType >= ECreatureType.SOLDIER_ZOMBIE && waveInfo.m_EnemyType <= ECreatureType.LICH_ZOMBIE) {
                    num += waveInfo.m_Amount;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Sums the given type over all waves, where GetAllEnemyType keeps only a per-wave maximum.
    /// </summary>
    public int GetWholeEnemyNumberForType(ECreatureType type) {
        int num = 0;
        foreach (WaveParam wave in m_WaveParams) {
            foreach (WaveInfoParam waveInfo in wave.m_WaveParam) {
                if (waveInfo.m_EnemyType == type) {
                    num += waveInfo.m_Amount;
                }
            }
        }

        return num;
        
    }

    /// <summary>
    /// Deactivates every non-null collision object in every registered group.
    /// </summary>
    public void Restart()
    {
        foreach (CollisionGroup collisionGroup in mCollisionsList)
        {
            foreach (var collision in collisionGroup.m_Collisions)
            {
                if (collision != null)
                {
                    collision.SetActive(false);
                }
            }
        }
    }
}

/// <summary>
/// One directed edge of the event graph: thisEvent moves to nextEvent.
/// </summary>
[System.Serializable]
public class EventMoveTo {
    public string thisEvent;
    public string nextEvent;

    public EventMoveTo(string _this, string _next) {
        thisEvent = _this;
        nextEvent = _next;
    }
}
