/*
 * Tracks elapsed game time per byte key, measured with Unity's Time.time and kept in one
 * dictionary reached through a lazily created shared instance. A caller registers a key, either
 * its own or one picked here and written back into a SerializedAssistant. It then calls
 * ReduceRunnedTime to get the time since the previous call, and LogOut to drop the key.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameTimerManager
{
    static InGameTimerManager ME;

    Dictionary<byte, InGameTimerInfo> mInGameTimerList;

    public InGameTimerManager()
    {
        mInGameTimerList = new Dictionary<byte, InGameTimerInfo>();
    }

    public static InGameTimerManager sGetInstance()
    {
        if (ME != null)
        {
            return ME;
        }
        ME = new InGameTimerManager();
        return ME;
    }

    void Start()
    {

    }

    public void Init()
    {
        
    }

    public void Update()
    {

    }

    //SerializedAssistantで設定されているタイマーのみ使用可能
    public void Register(byte key, SerializedAssistant serializedAssistant)
    {
        if (mInGameTimerList.ContainsKey(key))
            return;

        InGameTimerInfo info = new InGameTimerInfo();
        // Starts at Count+1 and steps up to the first unused key; with keys 1 and 3 held, Count is
        // 2, so 3 is tried, is taken, and 4 is used.
        byte newKey = (byte)(mInGameTimerList.Count + 1);
        while (true)
        {
            if (mInGameTimerList.ContainsKey(newKey))
                newKey++;
            else
                break;
        }
        info.key = newKey;
        // The picked key is stored on the assistant so later calls can find this timer.
        serializedAssistant.keyInTimerManager = newKey;
        info.beginTime = Time.time;
        mInGameTimerList.Add(newKey, info);
    }

    public void Register(byte name)
    {
        if (mInGameTimerList.ContainsKey(name))
            return;

        InGameTimerInfo info = new InGameTimerInfo();
        info.key = name;
        info.beginTime = Time.time;
        mInGameTimerList.Add(name, info);
    }

    //前回の処理から、今までの時間を返す
    public float ReduceRunnedTime(byte key)
    {
        if (mInGameTimerList.ContainsKey(key))
        {
            float returnValue = Time.time - mInGameTimerList[key].beginTime;
            // Resetting the start makes each call measure only its own interval; begin 10 and now
            // 12.5 returns 2.5 and moves begin to 12.5.
            mInGameTimerList[key].beginTime = Time.time;
            return returnValue;
        }
        
        return 0;
    }
    
    public float GetBeginTime(byte key)
    {
        // An unknown key yields the current time, so its elapsed time reads as zero.
        if (mInGameTimerList.ContainsKey(key))
            return mInGameTimerList[key].beginTime;
        else
            return Time.time;
    }
    
    public void LogOut(byte key)
    {
        mInGameTimerList.Remove(key);
    }

}

public class InGameTimerInfo
{
    public byte key;
    public float beginTime;
}
