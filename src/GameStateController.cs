/*
 * Singleton that owns one instance of each game state, indexed by EGameState, and forwards Update,
 * FixedUpdate and LateUpdate to the current one. SwitchState ends the old state before starting
 * the new one. DelaySwitchState queues switches that Update applies in order once their timers are
 * ready. sGetInstance returns null until sInit has been called with the GameLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameStateController
{
    public enum EGameState
    { 
        State_Battle,
        State_RewardMenu,
        State_MultipleScene,
        /// <summary>
        /// Used as the array length, not as a real state.
        /// </summary>
        State_Num,
    }


    private static GameStateController sInstance = null;

    public PageMessage NextSwitchPage;

    private GameLogic mGameLogic = null;
    private GameState[] mGameStateList = null;
    private GameState mCurrentState = null;

    private List<DelayState> mDelayStates = null;

    public static void sInit(GameLogic gamelogic)
    {
        // Only the first call creates the controller; later calls ignore their GameLogic argument.
        if (sInstance == null)
        {
            sInstance = new GameStateController(gamelogic);
        }
    }

    public static GameStateController sGetInstance()
    {
        return sInstance;
    }

    private GameStateController(GameLogic gamelogic)
    {
        mGameLogic = gamelogic;
        mGameStateList = new GameState[(int)EGameState.State_Num];
        mGameStateList[(int)EGameState.State_Battle] = new GameBattleState();
        mGameStateList[(int)EGameState.State_RewardMenu] = new GameRewardMenuState();
        mGameStateList[(int)EGameState.State_MultipleScene] = new MultipleSceneMenuState();
        mCurrentState = null;

        mDelayStates = new List<DelayState>();
    }

    public void SwitchState(EGameState eGameState)
    {
        GameState nextState = mGameStateList[(int)eGameState];
        // Switching to the state already current does nothing, so Start does not run twice.
        if (mCurrentState != nextState)
        {
            if (mCurrentState != null)
            {
                mCurrentState.End(mGameLogic);
            }

            mCurrentState = nextState;

            Debug.Log("Switch Game State: " + mCurrentState);

            // Every real switch records the loaded scene name on GameLevel before the new state's
            // Start.
            GameLevel.GetInstance().mCurrentLevelName = Application.loadedLevelName;

            mCurrentState.Start(mGameLogic);
        }
    }

    public void DelaySwitchState(EGameState eGameState, float delayTime)
    {
        DelayState dState = new DelayState();
        dState.mState = eGameState;
        dState.mTimer = new Timer();
        dState.mTimer.SetTimer(delayTime, false);

        mDelayStates.Add(dState);
    }

    public void Update() 
    {
        if (mCurrentState != null)
        {
            mCurrentState.Update(mGameLogic);
        }

        if (mDelayStates.Count > 0)
        {
            // Only the head of the queue is checked, so at most one delayed switch happens per
            // Update, and later entries wait behind it even if their timers are ready.
            if (mDelayStates[0].mTimer.Ready())
            {
                SwitchState(mDelayStates[0].mState);
                mDelayStates.RemoveAt(0);
            }
        }
    }

    public void FixedUpdate()
    {
        if (mCurrentState != null)
        {
            mCurrentState.FixedUpdate(mGameLogic);
        }
    }

    public void LateUpdate()
    {
        if (mCurrentState != null)
        {
            mCurrentState.LateUpdate(mGameLogic);
        }
    }

    private class DelayState
    {
        public EGameState mState;
        public Timer mTimer;
    }

    /// <summary>
    /// Does not switch state itself; it shows the START_BATTLE menu and loads the scene through the
    /// loading screen.
    /// </summary>
    public static void sBeginBattleState(String scenename)
    {
        HUDManager.GetInstance().LoadMenuScene(EMenuState.START_BATTLE);
        UILoadingScreen.LoadLevel(scenename);
    }

    public bool IsInBattle()
    {
        // Compares by reference with the single battle state instance in the array.
        return mCurrentState == mGameStateList[(int)EGameState.State_Battle];
    }
}
