/*
 * Extends Player with the behaviour of the player controlled on this device. In multiplayer it
 * sends its transform, state, death, hit points and mithril gains over the network. It also drives
 * the skill button, bomb icon and colour effects of the in-game HUD. Init reads the saved player
 * and must run before the HUD-dependent methods, because it caches the skill button and bomb icon
 * that they use. Flag mode replaces the normal chain skill with three assistant skills, tracks
 * their cooldowns in mLastStartSkillTime, and earns mithril over time through IncreaseVenusByTime,
 * which Update calls.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 618
public class LocalPlayer : Player
{
    private NetworkManager networkMgr;
    /// <summary>
    /// Throttles SendTransform; Init chooses its period according to the game mode.
    /// </summary>
    private Timer sendingTimer = new Timer();
    /// <summary>
    /// Runs during the unhittable period that starts in Continue; Update ends that period when the
    /// timer fires.
    /// </summary>
    private Timer continueTimer = new Timer();
    private Timer mVenusIncreaseTimer = new Timer();

    /// <summary>
    /// Carries fractional mithril between ticks, so a rate below one per tick still adds up.
    /// </summary>
    private float mVenusIncreaseTotal;

    #region Skill

    private GameObject mPlayerSkillButton;

    #endregion

    #region Throw Bomb

    private bool mHasBomb;
    private DamageType mBombType;
    /// <summary>
    /// Cosine of half the auto-target cone, precomputed in Init and passed to FindTarget.
    /// </summary>
    private float mThrowBombAutoTargetCos;
    private float mThrowbombAutoTargetRange;
    private UISprite mBombIcon;

    #endregion

    private List<ZombieSummonStone> ZombieSummonStoneList = new List<ZombieSummonStone>();

    protected bool mIsCDEnabled = false;
    protected bool mSkillUsing;
    /// <summary>
    /// One slot for each assistant skill index 0..2, holding the time that skill's cooldown began;
    /// EndSkill writes it when a skill finishes.
    /// </summary>
    protected float[] mLastStartSkillTime = new float[3];
    /// <summary>
    /// Index of the assistant skill started last, so EndSkill stamps the right slot.
    /// </summary>
    private int currSkillId = 0;

    public bool HasBomb
    {
        get { return mHasBomb; }
    }

    /// <summary>
    /// Goes through GameWorld rather than a static field, so it returns whatever local player the
    /// world currently holds.
    /// </summary>
    public static LocalPlayer GetInstance()
    {
        return GameWorld.GetInstance().GetLocalPlayer();
    }


    /// <summary>
    /// When isBigZombie is true the button shows the Online_PoisonGas icon; otherwise it shows the
    /// icon of the current chain skill. mPlayerSkillButton must already be set.
    /// </summary>
    void SetPlayerSkillIcon(bool isBigZombie)
    {
        var Icon = mPlayerSkillButton.GetComponent<UIButtonSkill>().Icon;
        if (!isBigZombie)
        {
            ESkillType skillType = ChainSkill.SkillType;
            Icon.spriteName = Assistant.GetSkillIcon(skillType);
        }
        else
        {
            Icon.spriteName = Assistant.GetSkillIcon(ESkillType.Online_PoisonGas);
        }
    }

    public override void Init()
    {
        base.Init();
        // The level, skill tree and battle values come from the saved player, as a remote player's do.
        Read(GameWorld.GetInstance().GetSerializedPlayer());
        RefreshAbilities(GameWorld.GetInstance().GetSerializedPlayer());
        
        // 在全免费生存中更频繁的发送位置信息
        if (GameApp.GetInstance().GetGameMode().IsFFAMode())
        {
            // 1/60 gives about 0.017 between sends, six times as often as the 0.1 used in other
            // modes.
            sendingTimer.SetTimer(1/60.0f, false);
        }
        else
        {
            sendingTimer.SetTimer(0.1f, false);
        }

        mVenusIncreaseTimer.SetTimer(1, false);
        mVenusIncreaseTotal = 0;

        InitColorInfor();

        // Must be cached before SetPlayerSkillIcon, which reads it.
        mPlayerSkillButton = InGameHUD.GetInstance().PlayerSkillButton;
        SetPlayerSkillIcon(false);

        BecomeDangerous(false);
        // Detaches the player from any parent, so its transform moves in world space on its own.
        entityTransform.parent = null;

        // Converts half the cone angle from degrees to radians and stores its cosine; an angle of
        // 120 gives cos 60° = 0.5.
        mThrowBombAutoTargetCos = Mathf.Cos(Mathf.PI / 180 * OnlineParameters.sInstance.ThrowBombAutoTargetAngle * 0.5f);
        mThrowbombAutoTargetRange = OnlineParameters.sInstance.ThrowBombAutoTargetRange;

        // Assigned before ClearBombIcon, which dereferences it to hide the icon's parent.
        mBombIcon = InGameHUD.GetInstance().BombIcon;
        ClearBombIcon();
    }

    private void InitColorInfor()
    {
        // Writes into slot 5 of shared static arrays, so the values reach every
        // MainColorChangeBehaviour that reads that slot.
        MainColorChangeBehaviour.sColors[5] = mFightConfig.afterContinueColor;
        MainColorChangeBehaviour.sIntervals[5] = mFightConfig.afterContinueColorBlinkInterval;
    }

    public override void OnChainStart()
    {
        // The CHAIN state is set before the cast, and CastSkill receives NONE as its argument.
        mActState = EActState.CHAIN;
        CastSkill(EActState.NONE);
    }

    public override void OnChainStop()
    {
        mActState = EActState.NORMAL;
        
        // Only reset the chain when no chain target has been set
        if(mChainTarget == null)
        {
            ChainManager.GetInstance().ResetChain();
        }
    }

    public void SendTransform()
    {
        // Sends only when the throttle timer is ready, network time is synchronized and the player
        // is valid; otherwise this frame sends nothing.
        if (sendingTimer.Ready2() && TimeManager.GetInstance().NetworkTimeSynchronized && IsValid())
        {
            SendTransformStateRequest request = new SendTransformStateRequest(this);
            networkMgr = GameApp.GetInstance().GetNetworkManager();
            networkMgr.SendRequest(request);
        }
    }

    public override void Update()
    {
        mInputController.Update();
		
        base.Update();
        
        if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            SendTransform();
        }

        // When the window that Continue started elapses, the player and every live assistant
        // become hittable again; pausing the timer makes this block run once per Continue.
        if (continueTimer.Ready())
        {
            isCanBeHit = true;
            foreach(Assistant assistant in mAssists)
            {
                if (assistant != null)
                {
                    assistant.isCanBeHit = true;
                }
            }
             
            continueTimer.Pause();
            StopChangeColor(EMainColorChange.AFTER_CONTINUE);
        }

        IncreaseVenusByTime();
    }

    public override bool IsLocal()
    {
        return true;
    }

    public override void SetState(PlayerState state)
    {
        // The state goes to the network before base.SetState applies it locally.
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            SendPlayerState(state);

			// Only a multiplayer match drops mithril on death. The count
			// depends on whether the player holds the flag, and a count of zero or less sends
			// nothing.
			bool isMultiPlayer = GameApp.GetInstance().GetGameMode().IsMultiPlayerMode();
            if (isMultiPlayer && Player.DEAD_STATE == state)
            {
                // 持有秘银时死亡可能产生秘银。
                int throwMithrilStoneNum = mCatchFlag ? GameWorld.GetInstance().GetVenusLoseNumForHugePlayer() : GameWorld.GetInstance().GetVenusLoseNumForNormalPlayer();
                NetworkManager networkMgr = GameApp.GetInstance().GetNetworkManager();
                if (throwMithrilStoneNum > 0)
                {
                    ThrowVenusRequest request = new ThrowVenusRequest(throwMithrilStoneNum, GetUserID(), GetPosition());
                    networkMgr.SendRequest(request);
                }
            }
        }

        
        base.SetState(state);

        // After the state is applied, a death in multiplayer starts a rebirth countdown of 10 on
        // the HUD.
        if ((GameApp.GetInstance().GetGameMode().IsMultiPlayer()) && Player.DEAD_STATE == state)
        {
            HUDManager.GetInstance().SetRebirthCountDown(10);
        }
    }

    public override void ActiveAfterSkill()
    {
        // The activation request is sent only when the local ActiveAfterSkill(false) call reports
        // success.
        if (ActiveAfterSkill(false))
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                PlayerActiveSkillRequest activeSkillMsg = new PlayerActiveSkillRequest(GetUserID());
                GameApp.GetInstance().GetNetworkManager().SendRequest(activeSkillMsg);
            }
        }
    }

    public void DisableGravity()
    {
        // Gravity and the CharacterController are switched together; EnableGravity restores both.
        mIsUseGravity = false;
        characterController.enabled = false;
    }

    public void EnableGravity()
    {
        mIsUseGravity = true;
        characterController.enabled = true;
    }
    /// <summary>
    /// Every call clears mSkillUsing. When enabling, restartSkill true starts every cooldown now,
    /// while false stamps -9999 so that Time.time minus the stamp exceeds any practical cooldown
    /// and all skills are ready at once. Disabling leaves the stamps as they are.
    /// </summary>
    public void EnableSkillCD(bool bEnable, bool restartSkill)
    {
        mSkillUsing = false;
        mIsCDEnabled = bEnable;
        if (mIsCDEnabled)
        {
            if (restartSkill)
            {
                mLastStartSkillTime[0] = Time.time;
                mLastStartSkillTime[1] = Time.time;
                mLastStartSkillTime[2] = Time.time;
            }
            else
            {
                mLastStartSkillTime[0] = -9999f;
                mLastStartSkillTime[1] = -9999f;
                mLastStartSkillTime[2] = -9999f;
            }
        }
    }
    /// <summary>
    /// A skill is ready only if no skill is running, cooldowns are enabled and more than CoolDown
    /// seconds have passed since its slot's stamp. Example: CD 8, stamp 10 and Time.time 18.5 give
    /// 8.5 &gt; 8, so it is ready.
    /// </summary>
    public bool IsAlreadyCD(int assisId)
    {
        float CD = GetOnlineSkill(assisId).CoolDown;
        return (!mSkillUsing && Time.time - mLastStartSkillTime[assisId] > CD && mIsCDEnabled);
    }
    /// <summary>
    /// Returns 0 while a skill runs or cooldowns are off; otherwise it returns elapsed / CD capped
    /// at 1. For example, CD 10 with 4 seconds elapsed gives 0.4.
    /// </summary>
    public float GetCDPercent(int assisId)
    {
        float CD = GetOnlineSkill(assisId).CoolDown;
        return mSkillUsing ? 0 : mIsCDEnabled ? (Time.time - mLastStartSkillTime[assisId] >= CD ? 1 : ((Time.time - mLastStartSkillTime[assisId]) / CD)) : 0;
    }

    /// <summary>
    /// 根据助手Id获取对应的技能类型
    /// </summary>
    private ESkillType GetAssistantSkillType(int assistantId)
    {
        // Indexes 0, 1 and 2 map to PoisonGas, CurvedShot and CrazyRush; any other index throws
        // IndexOutOfRangeException.
        ESkillType[] SkillTypes = new ESkillType[]
        {ESkillType.Online_PoisonGas, ESkillType.Online_CurvedShot, ESkillType.Online_CrazyRush};
        return SkillTypes[assistantId];
    }

    private ICharacterSkill GetOnlineSkill(int assistId)
    {
        return GetSkill(GetAssistantSkillType(assistId));
    }

    /// <summary>
    /// Makes the assistant's skill the chain skill and starts it only if it has cooled down. On
    /// success it records the index and marks a skill in use, which keeps IsAlreadyCD false and
    /// GetCDPercent at 0 until EndSkill.
    /// </summary>
    public void StartFlagSkill(int assistantId)
    {
        ESkillType type = GetAssistantSkillType(assistantId);
        if (type != ESkillType.COUNT)
        {
            SetChainSkill(type);
            if (mChainSkill != null && mChainSkill.IsCoolDown())
            {
                if (StartSkill())
                {
                    currSkillId = assistantId;
                    mSkillUsing = true;
                }
            }
        }
    }

    /// <summary>
    /// The cooldown is measured from when the skill ends, not from when it started. In flag mode
    /// the chain skill is also dropped, so the next StartFlagSkill sets it again.
    /// </summary>
    public override void EndSkill()
    {
        if (mSkillUsing)
        {
            if (IsFlagMode())
            {
                mChainSkill = null;
            }
            mSkillUsing = false;
            mLastStartSkillTime[currSkillId] = Time.time;
        }
    }

    public void Continue()
    {
        // Revives in place: the player idles, Hp refills, and both the player and its assistants
        // become unhittable until continueTimer, set to 3 below, fires in Update.
        StartIdle();
        Hp = MaxHp;
        isCanBeHit = false;
        foreach(Assistant assistant in mAssists)
        {
            if (assistant!= null)
            {
                assistant.isCanBeHit = false;
            }
        }
        continueTimer.SetTimer(3, false);


        StartChangeColor(EMainColorChange.AFTER_CONTINUE);

        // create vfx
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dust", GetTransform(), Vector3.zero, GetTransform().forward);
    }

    /// <summary>
    /// Sends only the increment, and only in multiplayer; the short type limits it to
    /// -32768..32767.
    /// </summary>
    private void SendVenusNum(short increaseNum)
    {
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            SendVenusNumRequest request = new SendVenusNumRequest(increaseNum);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public override void PostEnterFlagMode(int playerNum)
    {
        base.PostEnterFlagMode(playerNum);
        // The flag-mode setup runs only while the player has a transform.
        if (this.entityTransform != null)
        {
            // 重置技能
            mOrignChainSkill = ChainSkill;
            // The normal chain skill is saved here so that PostExitFlagMode and CleanCatchFlag can
            // restore it.
            mChainSkill = null;
            SetPlayerSkillIcon(true);
            // The counter starts at 1 and advances only for non-null buttons, so the first button
            // present receives index 1's skill, CurvedShot.
            int i = 1;
            foreach (GameObject assistantSkill in InGameHUD.GetInstance().AssistantSkillButton)
            {
                if (assistantSkill != null)
                {
                    assistantSkill.SetActive(true);
                    var Icon = assistantSkill.GetComponent<UIButtonSkill>().Icon;
                    Icon.spriteName = Assistant.GetSkillIcon(GetAssistantSkillType(i));
                    i++;
                }
            }
            // 连斩取消
            ComboManager.sGetInstance().IsEnable = false;
            ChainManager.GetInstance().AllowEnable = false;

            // 技能CD开始
            bool bHasaAssist = HasAssistant();
            // Cooldowns run only when an assistant is present; restartSkill false makes every
            // skill ready at once.
            GetInstance().EnableSkillCD(bHasaAssist, false);


            HUDManager.GetInstance().SetCDProgressActive(bHasaAssist);


            // 设置血量
            PlayerHpChangeRequest request = new PlayerHpChangeRequest(Hp, MaxHp);
            // Reports current and max Hp to the server on entering flag mode.
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);

            // Restarts the mithril accrual timer and drops any carried fraction.
            mVenusIncreaseTimer.SetTimer(1, false);
            mVenusIncreaseTotal = 0;
        }
    }

    public override void PostExitFlagMode()
    {
        base.PostExitFlagMode();
        if (this.entityTransform != null)
        {
            // Reverses PostEnterFlagMode: it restores the saved chain skill and the normal icon,
            // reapplies passive skills, and re-enables combo and chain.
            mChainSkill = mOrignChainSkill;
            SetPlayerSkillIcon(false);
            ApplyPassiveSkill();
            ComboManager.sGetInstance().IsEnable = true;
            ChainManager.GetInstance().AllowEnable = true;

            // 技能CD开始
            GetInstance().EnableSkillCD(false, false);
            GetInstance().EndSkill();

            HUDManager.GetInstance().SetCDProgressActive(false);

            // 设置血量
            PlayerHpChangeRequest request = new PlayerHpChangeRequest(Hp, MaxHp);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);

            // Stops accrual and discards any carried fraction.
            mVenusIncreaseTimer.Pause();
            mVenusIncreaseTotal = 0;
        }
    }

    /// <summary>
    /// Hides every assistant skill button before the base exit logic runs.
    /// </summary>
    protected override void ExitFlagMode()
    {
        //技能Icon切回僵尸
        foreach (GameObject assistantSkill in InGameHUD.GetInstance().AssistantSkillButton)
        {
            if (assistantSkill != null)
            {
                assistantSkill.SetActive(false);
            }
        }
        base.ExitFlagMode();
    }

    private void IncreaseVenusByTime()
    {
        if (IsFlagMode() && InPlayingState() && mVenusIncreaseTimer.Ready())
        {
            // The timer's Do is called before the battle check, so a tick outside InBattle is used
            // up without adding mithril.
            mVenusIncreaseTimer.Do();
            if (GameApp.GetInstance().GetGameMode().BattleState == GameModeManager.BattleProgress.InBattle)
            {
                // Whole units are sent and the fraction is kept. With a rate of 0.4 per tick the
                // total goes 0.4, 0.8, 1.2; the third tick sends 1 and keeps 0.2.
                mVenusIncreaseTotal += GameWorld.GetInstance().GetVenusIncreaseRate();
                short t = (short)mVenusIncreaseTotal;
                if (t > 0)
                {
                    mVenusIncreaseTotal -= t;
                    SendVenusNum(t);
                }
            }
        }
        
    }

    public void Reset()
    {
        // Finishes the current chain skill's cooldown so it can be used at once; nothing happens
        // when there is no chain skill.
        if (mChainSkill != null)
        {
            mChainSkill.FinishCoolDown();
        }
    }

    public void Pick(ZombieSummonStone stone)
    {
        // Stones accumulate until CleanZombieSummonStoneList runs, and duplicates are not checked.
        ZombieSummonStoneList.Add(stone);
        UIPreSkillProgressBarPanel.sInstance.PlayRecallHit();
    }

    public ZombieSummonStone[] GetZombieSunmmonStones()
    {
        // Returns a copy as an array, whereas GetZombieSummonStoneList exposes the live list
        // itself.
        return ZombieSummonStoneList.ToArray();
    }

    public void CleanZombieSummonStoneList()
    {
        // Also zeroes the in-scene counters for money, ore, mithril and potions.
        ZombieSummonStoneList.Clear();
        moneyInScene = 0;
        oreInScene = 0;
        MithrilInScene = 0;
        ConvertionPotionInScene = 0;
    }

    public List<ZombieSummonStone> GetZombieSummonStoneList()
    {
        return ZombieSummonStoneList;
    }

    public override void Deactivate()
    {
        base.Deactivate();
        mPlayerSkillButton = null;
    }

    public override void StartDead()
    {
        // Base death logic runs first. In multiplayer the bomb is dropped, live assistants die
        // too, and the death is reported together with the flag state; the chain restarts in every
        // mode.
        base.StartDead();
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            ClearBombIcon();
            foreach (Assistant assistant in mAssists)
            {
                if (assistant != null)
                {
                    assistant.StartDead();
                }
            }
            
            PlayerOnDeadRequest request = new PlayerOnDeadRequest(this, mCatchFlag);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
        ChainManager.GetInstance().Restart();
    }

    public void SetBomb(DamageType type)
    {
        // Damage_Continue is not stored as a bomb: it starts an online chain and reports a combo
        // trigger. Any other type becomes the held bomb and updates the icon.
        if(type == DamageType.Damage_Continue)
        {
            // 拿到恢复血量的秘银。
            ChainManager.GetInstance().StartOnlineChain();
            PlayerTriggerComboRequest request = new PlayerTriggerComboRequest(this, true);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
        else
        {
            mHasBomb = true;
            mBombType = type;
            ChangeIcon(type);
        }
    }

    public void UseBomb()
    {
        // Clears the held bomb first, then aims at a target found within the precomputed cone and
        // range; with no target it throws straight ahead, using a zero target position.
        ClearBombIcon();
        GameUnit unit = FindTarget(mThrowbombAutoTargetRange, mThrowBombAutoTargetCos);
        Vector3 dir = (unit == null) ? GetTransform().forward : (unit.GetPosition() - GetPosition());

        Vector3 targetPos = unit == null ? Vector3.zero : unit.GetPosition();
        BombSlotManager.sInstance.MakeThrowBomb(true, GetPosition(), targetPos, (byte)mBombType, OnlineParameters.sInstance.BombExplodeDuration, dir);
    }

    void ClearBombIcon()
    {
        mHasBomb = false;
        mBombIcon.transform.parent.gameObject.SetActive(false);
    }

    public override void RefreshAvatar(GameObject newGo)
    {
        base.RefreshAvatar(newGo);
        ClearBombIcon();
    }

    public void QuitOnlineBattle()
    {
        // Only leaving an internet match mid-battle is penalized. The flag-mode penalty comes off
        // Score with a floor of 0 (30 − 50 becomes 0), and Offline grows by one.
        if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.MultiPlayer_Internet && GameApp.GetInstance().GetGameMode().BattleState == GameModeManager.BattleProgress.InBattle)
        {
            int punishment = OnlineParameters.sInstance.m_flagModePlayerParameter.m_OfflinePunishment;
            Score -= punishment;
            if (Score <= 0)
            {
                Score = 0;
            }
            Offline++;
        }
    }

    public void CleanCatchFlag()
    {
        // Struggle time is always reset; the stats, chain skill, combo, chain and animation names
        // are restored only when the flag was held.
        mPassiveSkillManager.ResetStruggleTime();
        if (mCatchFlag)
        {
            AttackPower = mBaseAttackPower;
            BaseMoveSpeed = mMoveSpeed;
            mAnimationSpeed = 1;
            mTurnAroundSpeed = 1;
            MaxHp = mOrignMaxHp;
            mChainSkill = mOrignChainSkill;
            ComboManager.sGetInstance().IsEnable = true;
            ChainManager.GetInstance().AllowEnable = true;
            mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.NormalPlayer);
        }
        mCatchFlag = false;
    }

    public override void UpdateSound()
    {
        // In flag mode, when the online table has entries for the current animation, each sound
        // whose time is triggered plays; otherwise the base sound logic runs.
        if (IsFlagMode() && AudioAnimEventBehaviour.sOnlinePlayerAudioEvent.ContainsKey(mAnimIndex))
        {
            foreach (SoundTime soundTime in AudioAnimEventBehaviour.sOnlinePlayerAudioEvent[mAnimIndex])
            {
                if (IsAnimTriggered(soundTime.time))
                {
                    PlaySound(soundTime.sound);
                }
            }
        }
        else
        {
            base.UpdateSound();
        }
    }

    void ChangeIcon(DamageType type)
    {
        // Shows the icon's parent and picks the sprite by bomb type; an unknown type logs an error
        // and leaves the previous sprite showing.
        if (mBombIcon != null)
        {
            mBombIcon.transform.parent.gameObject.SetActive(true);
            switch (type)
            {
                case DamageType.Damage_Halt:
                    mBombIcon.spriteName = "bomb_halt";
                    break;
                case DamageType.Damage_Poision:
                    mBombIcon.spriteName = "bomb_poison"; ;
                    break;
                case DamageType.Damage_SlowMove:
                    mBombIcon.spriteName = "bomb_slow";
                    break;
                case DamageType.Damage_Stun:
                    mBombIcon.spriteName = "bomb_stun";
                    break;
                default:
                    Debug.LogError("Wrong type");
                    break;
            }
        }
    }

    public override void ReSpawnAtPoint(int pointIndex)
    {
        base.ReSpawnAtPoint(pointIndex);
        ClearBombIcon();
    }

    public override void BecomeInvin(bool isVisible)
    {
        // The argument is not used: the local player always gets true and each remote player gets
        // false.
        base.BecomeInvin(true);
		
        // 毒烟等技能效果
        var players = GameWorld.GetInstance().GetRemotePlayers();
        foreach (var player in players)
        {
            player.BecomeInvin(false);
        }
    }

    public override void ReAttachHalo()
    {
        // Acts only in FFA mode, where the halos of this player and of the assistants in seats 0
        // and 1 are reattached using this player's seat ID.
        if (GameApp.GetInstance().GetGameMode().IsFFAMode())
        {
            var mySeatID = GetSeatID();
            ReAttachHaloInFFA(mySeatID);
            for (int seatID = 0; seatID < 2; ++seatID)
            {
                var assist = GetAssistant(seatID);
                if (assist != null)
                {
                    assist.ReAttachHaloInFFA(mySeatID);
                }
            }
        }
    }
}
