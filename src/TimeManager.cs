using UnityEngine;

/// <summary>
/// The network clock of an online match (milliseconds since the clock was set up) and the
/// periodic loop that keeps it synchronised: while synchronisation runs, a TimeSyncRequest every
/// period seconds, at most maxLoopTimes times (-1 = no limit).
/// </summary>
public class TimeManager
{
    private static TimeManager sInstance;

    public int AveragePing;
    // Remote transforms are shown this many milliseconds behind the network time.
    public int InterplolationBackTime = 100;
    // After a hit, synced positions wait this many milliseconds before they apply again.
    public int WaitInterval = 200;
    public float LastSynTime;
    public bool NetworkTimeSynchronized;

    protected int mPing;
    protected float mPeriod = 1f;
    protected int mMaxLoopTimes = -1;
    protected int mLoopTimes;
    protected float mLastLoopTime;
    protected bool mSyncStarted;
    protected float mClockStart;

    public static TimeManager GetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new TimeManager();
        }
        return sInstance;
    }

    // Every measured round trip also moves the average (a quarter of the way).
    public int Ping
    {
        get { return mPing; }
        set
        {
            mPing = value;
            AveragePing = (AveragePing == 0) ? value : (AveragePing * 3 + value) / 4;
        }
    }

    public int NetworkTime
    {
        get { return (int)((Time.realtimeSinceStartup - mClockStart) * 1000); }
    }

    public void Init()
    {
        mSyncStarted = false;
        NetworkTimeSynchronized = false;
        mLoopTimes = 0;
        InitNetworkTimer();
    }

    public void setPeriod(float period)
    {
        mPeriod = period;
    }

    public void setMaxLoopTimes(int times)
    {
        mMaxLoopTimes = times;
    }

    public void InitNetworkTimer()
    {
        mClockStart = Time.realtimeSinceStartup;
        NetworkTimeSynchronized = false;
    }

    public void ResyncClock()
    {
        LastSynTime = Time.time;
        NetworkTimeSynchronized = true;
    }

    public void SynStart()
    {
        mSyncStarted = true;
        mLoopTimes = 0;
        mLastLoopTime = Time.realtimeSinceStartup;
    }

    public void SynStop()
    {
        mSyncStarted = false;
        NetworkTimeSynchronized = false;
    }

    public bool IsSyncStarted()
    {
        return mSyncStarted;
    }

    public void Loop()
    {
        if (SyncDue())
        {
            GameApp.GetInstance().GetNetworkManager().SendRequest(new TimeSyncRequest(this));
        }
    }

    // A load-test robot keeps a clock of its own and syncs it over its own connection.
    public void RobotLoop(NetworkManager network)
    {
        if (SyncDue())
        {
            network.SendRequest(new TimeSyncRequest(this));
        }
    }

    // Whether the next sync request is due; the answer (TimeSyncResponse) measures the ping.
    protected bool SyncDue()
    {
        if (!mSyncStarted || (mMaxLoopTimes >= 0 && mLoopTimes >= mMaxLoopTimes)
            || Time.realtimeSinceStartup - mLastLoopTime < mPeriod)
        {
            return false;
        }
        mLastLoopTime = Time.realtimeSinceStartup;
        mLoopTimes++;
        return true;
    }
}
