/*
 * Runs a shared chain gauge measured in seconds. Hits fill it while it is inactive, StartChain or
 * StartOnlineChain switch it on and flag every player's team combo, and Update drains it until it
 * drops below zero and switches everything off again. Init must run first, since it loads the fill
 * step, the start threshold and both maximums from GameWorld and OnlineParameters. Each change
 * refreshes the HUD combo view with ChainPercent, using a combo view fetched lazily from the HUD.
 */
using UnityEngine;

public class ChainManager
{
    private static ChainManager ME = new ChainManager();

    public static ChainManager GetInstance()
    {
        return ME;
    }



    public bool IsEnable = false;
    

    private float mScale = 0;

    private float mMinChainTime = 0;
    private float mMaxChainTime = 0;
    private float mOnlineMaxChainTime = 0;

    private float mStartTime = 0;

    private float mChainTime = 0;

    private float mChangeShaderStartTime;

    private bool m_DefaultColor;

    private bool mAllowEnable = false;
    public bool AllowEnable
    {
        get { return mAllowEnable; }
        // The setter also shows or hides the HUD chain percent. Init and Restart write the field
        // directly and leave the HUD untouched.
        set 
        { 
            mAllowEnable = value;
            HUDManager.GetInstance().SetChainPercentActive(mAllowEnable);
        }
    }

    public float ChainTime
    {
        get { return mChainTime; }
    }

    private HUDManager mHUDManager;

    private ComboManage mComboManage;

    public void Init()
    {
        mScale = GameWorld.GetInstance().GetChainScaleValue();
        mMinChainTime = GameWorld.GetInstance().CreatureParam.ChainStartTime;
        mMaxChainTime = GameWorld.GetInstance().CreatureParam.ChainMaxTime;
        mChangeShaderStartTime = Time.time;

        mAllowEnable = true;

        mHUDManager = HUDManager.GetInstance();

        mOnlineMaxChainTime = OnlineParameters.sInstance.ComboDuration;
    }

    public void IncreaseValue(float scale = 1f)
    {
        if (AllowEnable)
        {
            if (!IsEnable)
            {
                // Filling stops while the chain is running, but the HUD still refreshes. Example:
                // a scale value of 0.5 called with scale 2 adds 1 second, clamped to the maximum.
                mChainTime += mScale*scale;
                if (mChainTime > mMaxChainTime)
                {
                    mChainTime = mMaxChainTime;
                }
            }
            if (!mComboManage)
            {
                mComboManage = HUDManager.GetInstance().mInGameHUD.mComboManage;
            }
            mComboManage.Refresh(ChainPercent());
        }
    }

    public void StartOnlineChain()
    {
        // Fills straight to the online duration, skipping both the AllowEnable check and the start
        // threshold that StartChain uses.
        mChainTime = mOnlineMaxChainTime;

        if (!mComboManage)
        {
            mComboManage = HUDManager.GetInstance().mInGameHUD.mComboManage;
        }
        mComboManage.Refresh(ChainPercent());

        IsEnable = true;

        foreach (GameUnit aUnit in GameWorld.GetInstance().GetPlayerList())
        {
            aUnit.SetTeamCombo(true);
        }

        mStartTime = Time.time;
    }

    public void EuipmentIncreaseValue(float deltaTime)
    {
        if (AllowEnable)
        {
            if (!IsEnable)
            {
                mChainTime += deltaTime;
                if (mChainTime > mMaxChainTime)
                {
                    mChainTime = mMaxChainTime*1.2f;
                }
            }
            if (!mComboManage)
            {
                mComboManage = HUDManager.GetInstance().mInGameHUD.mComboManage;
            }
            mComboManage.Refresh(ChainPercent());
        }
    }

    public void StartChain()
    {
        if (AllowEnable)
        {
            if (!IsEnable)
            {
                // Below the threshold the call does nothing. Once the chain is running, repeated
                // calls are ignored and do not reset the start time.
                if (mChainTime < mMinChainTime)
                {
                    return;
                }

                IsEnable = true;

                foreach (GameUnit aUnit in GameWorld.GetInstance().GetPlayerList())
                {
                    aUnit.SetTeamCombo(true);
                }

                mStartTime = Time.time;
            }
        }
    }

    public void ResetChain()
    {
    }

    public void Restart()
    {
        mChainTime = 0;
        mAllowEnable = true;
    }
    public void Update()
    {
        if (AllowEnable && IsEnable)
        {
            // ChainTimeUpPercent scales the drain speed; at 1 the gauge loses one second per
            // second of game time.
            mChainTime -= Time.deltaTime * GameWorld.GetInstance().ChainTimeUpPercent;
            if (mChainTime < 0)
            {
                IsEnable = false;
                mChainTime = 0;

                foreach (GameUnit aUnit in GameWorld.GetInstance().GetPlayerList())
                {
                    aUnit.SetTeamCombo(false);
                }

                // In multiplayer, the local player sends a request that reports its combo as
                // ended.
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayerMode())
                {
                    PlayerTriggerComboRequest request = new PlayerTriggerComboRequest(LocalPlayer.GetInstance(), false);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
    }

    public void RefreshChainScaleValue()
    {
        mScale = GameWorld.GetInstance().GetChainScaleValue();
    }

    public float ChainPercent()
    {

        // Multiplayer divides by the online duration, otherwise by the local maximum. Example: 3
        // of 10 seconds gives 0.3, and anything past the maximum reports 1.
        float percent = GameApp.GetInstance().GetGameMode().IsMultiPlayerMode() ? ChainTime / mOnlineMaxChainTime : ChainTime / mMaxChainTime;

        return percent > 1 ? 1 : percent;
    }
}
