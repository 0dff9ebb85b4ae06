/*
 * Holds the bomb spawn slots and every live bomb for the scene as a singleton. Awake reads slot
 * positions from sorted child transforms, and on Start the master player uploads the spawn
 * settings. Bombs are created at a slot or thrown, updated each frame here, and removed through a
 * deferred release list. Bombs call back through sInstance.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class BombSlotManager : MonoBehaviour
{
    public int m_numInWave = 2;
    private List<Vector3> mBombPositions = new List<Vector3>();
    private List<Bomb> mBombs = new List<Bomb>();
    /// <summary>
    /// Bombs queued by CleanBomb during their own Update; removing them from mBombs inside the
    /// update loop would invalidate the foreach enumerator, so removal waits for the start of the
    /// next Update.
    /// </summary>
    private List<Bomb> mReleaseBombs = new List<Bomb>();

    public static BombSlotManager sInstance;

    /// <summary>
    /// Returned by GetBombById when no uid matches, so callers get a non-null bomb; it is not
    /// initialised here.
    /// </summary>
    private Bomb dummyBomb;

    /// <summary>
    /// Indexed by the damage-type byte in the same order as Bomb's explode effects; values above 3
    /// throw.
    /// </summary>
    string[] allBombPrefabs = new string[]{PrefabName.LOOT_BOMB_HALT, PrefabName.LOOT_BOMB_POISON, PrefabName.LOOT_BOMB_SLOW, PrefabName.LOOT_BOMB_STUN};

    GameObject mZombieFlag;

    void Awake()
    {
        CollectBombPosition();

        sInstance = this;
        dummyBomb = new Bomb();

        GameObject obj = Resources.Load("Loot/ZombieFlag") as GameObject;
        mZombieFlag = GameObject.Instantiate(obj) as GameObject;
        mZombieFlag.SetActive(false);
    }

    void Start()
    {
        // 由房主决定炸弹信息
        if (Lobby.GetInstance().IsMasterPlayer) {
            UploadBombInfo();
        }
    }

    void Update()
    {
        if (mReleaseBombs.Count > 0)
        {
            foreach (Bomb bomb in mReleaseBombs)
            {
                mBombs.Remove(bomb);
                bomb.Destory();
            }

            mReleaseBombs.Clear();
        }

        foreach (Bomb bomb in mBombs)
        {
            bomb.Update();
        }
    }

    private void CollectBombPosition()
    {
        // 找到所有点坐标，按Name SortID进行排序
        List<GameObject> list = new List<GameObject>();
        for (int i = 0, childCount = this.transform.childCount; i < childCount; ++i)
        {
            list.Add(this.transform.GetChild(i).gameObject);
        }

        NameComparer comparer = new NameComparer();
        // Slot indices used by MakeBomb and MakeZombieFlag refer to this sorted order, not to
        // hierarchy order.
        list.Sort(comparer);
        foreach (var cell in list)
        {
            mBombPositions.Add(cell.transform.position);
        }
    }

    private void UploadBombInfo()
    {
        if (mBombPositions.Count > 0)
        {
            // Absolute values plus Min and Max keep the range ordered even when the settings are
            // negative or swapped: -5 and 3 become min 3, max 5.
            int param0 = Mathf.Abs(OnlineParameters.sInstance.m_bombParameter.m_minCreateBombInterval);
            int param1 = Mathf.Abs(OnlineParameters.sInstance.m_bombParameter.m_maxCreateBombInterval);
            int minInterval = Mathf.Min(param0, param1);
            int maxInterval = Mathf.Max(param0, param1);
            
            UploadBombInfoRequest request = new UploadBombInfoRequest(mBombPositions.Count, m_numInWave, minInterval, maxInterval, OnlineParameters.sInstance.m_bombParameter.m_BombLifeInterval);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public static void Clean()
    {
        if( null != sInstance )
        {
            sInstance.CleanAllBombs();
        }
    }

    public static void CleanAll()
    {
        if( null != sInstance )
        {
            sInstance.CleanAllBombs();
            sInstance = null;
        }
    }
    
    string GetBombPrefabByDamageType( byte damageType )
    {
        return allBombPrefabs[damageType];
    }
    
    // 在随机位置产生炸弹，非flag模式调用，传入参数为点坐标（当前根据点坐标随机）
    public void MakeBomb(int pos, int uid, byte damageType, byte timerCount)
    {
        // The bomb stays in the idle state that Init gives it; pos must be a valid slot index.
        GameObject gameObject = ObjectPool.sGetInstance().Allocate(GetBombPrefabByDamageType(damageType), false);
        Bomb bomb = new Bomb();
        bomb.SetObject(gameObject);
        bomb.Init();
        bomb.Set(uid, damageType);
        bomb.PositionID = pos;
        bomb.GetTransform().position = mBombPositions[pos];
        bomb.StartCount(timerCount);
        mBombs.Add(bomb);
    }

    // 扔出炸弹，flag模式调用
    public void MakeThrowBomb(bool isThrower, Vector3 pos, Vector3 targetPos, byte damageType, float timerCount, Vector3 direction)
    {
        // Only the thrower sends the throw to the network; the local bomb is created the same way
        // either way.
        if(isThrower)
        {
            ThrowBombRequest request = new ThrowBombRequest();
            request.channelId = Lobby.GetInstance().GetChannelID();
            request.DamageType = damageType;
            request.Direction = direction;
            request.TargetPosition = targetPos;
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }

        Vector3 offset = new Vector3(0, OnlineParameters.sInstance.ThrowBombHeight, 0);//高度偏移
        pos += offset;
        // A zero target means no target; this is tested before the height offset is added, which
        // would otherwise make every target non-zero.
        bool useTargetPosition = targetPos.sqrMagnitude > float.Epsilon;
        targetPos += offset;
        GameObject gameObject = ObjectPool.sGetInstance().Allocate(GetBombPrefabByDamageType(damageType), false);
        Bomb bomb = new Bomb();
        bomb.SetObject(gameObject);
        bomb.Init();
        // Thrown bombs all get uid -1, so Explode and GetBombById match the first such bomb.
        bomb.Set(-1, damageType);
        bomb.SetTargetPosition(targetPos, useTargetPosition);

        if (isThrower) 
        {
            LocalPlayer player = LocalPlayer.GetInstance();
            // Only the thrower's bomb is given the local player's tracked units here, which are
            // the set Bomb.Explode checks for hits.
            foreach ( GameUnit unit in player.mCheckHitTimers.Keys)
            {
                bomb.AddEnemyCheckHitTimer(unit);
            }
        }

        bomb.GetTransform().position = pos;
        bomb.StartCount(timerCount);
        mBombs.Add(bomb);
        // The fuse starts before the switch to the move state, and the impulse is set last, scaled
        // by the configured throw force.
        bomb.SetState(Bomb.BOMB_MOVE_STATE);

        bomb.SetImpact(direction.normalized * OnlineParameters.sInstance.BombThrowForce);
    }

    // 引爆，由自己或房主引爆
    public void Explode( int uid )
    {
        // Stops at the first match; Disappear only queues the bomb for release, so mBombs is not
        // changed while iterating.
        foreach( Bomb bomb in mBombs )
        {
            if( bomb.GetUserID() == uid )
            {
                bomb.Disappear();
                break;
            }
        }
    }

    public Bomb GetBombById( int id )
    {
        foreach( Bomb bomb in mBombs )
        {
            if( bomb.GetUserID() == id )
                return bomb;
        }

        return dummyBomb;
    }
    
    public void CleanBomb( Bomb bomb )
    {
        mReleaseBombs.Add( bomb );
    }
    
    void CleanAllBombs()
    {
        // Destroys every bomb at once, including queued ones, then clears the queue so Update does
        // not destroy them again.
        foreach( Bomb bomb in mBombs )
        {
            bomb.Destory();
        }

        mBombs.Clear();
        mReleaseBombs.Clear();
    }

    // 制造栅栏，flag模式调用，传入参数为点坐标（当前为坐标数据的index）
    public void MakeZombieFlag(int slotIndex)
    {
        mZombieFlag.transform.position = mBombPositions[slotIndex];
        mZombieFlag.SetActive(true);
        HUDManager.GetInstance().AwakeCompass(mZombieFlag.transform.position, 9999);

        // 打开UI提示栅栏已创建
        if (UIMultiplayerPanel.sInstance != null){
            UIMultiplayerPanel.sInstance.ZombieFlagHint.SetActive(true);
        }
    }

    public void HideZombieFlag()
    {
        mZombieFlag.SetActive(false);
        HUDManager.GetInstance().DisableCompass(false);

        if (UIMultiplayerPanel.sInstance != null)
        {
            UIMultiplayerPanel.sInstance.ZombieFlagHint.SetActive(false);
        }
    }
}
