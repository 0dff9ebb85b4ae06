/*
 * Represents another player in the match whose movement and state come from the network rather
 * than local input, together with the assistants fighting beside that player. InitWithRemoteData
 * stores the received player and assistant data. StartBattle or CreateInBattle then builds the
 * game object, initialises it and creates the assistants. CreateInBattle also applies passive
 * skills and moves the player to its seat's spawn point. Each frame, Update advances network
 * interpolation, snaps to the synced pose when no external force acts, updates assistants, removes
 * queued ones and maintains the temporary blood bar.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemotePlayer : Player
{
	protected float startFallDownTime = 0;
	protected UserState userState = new UserState();
	/// <summary>
	/// HP lost since the last ThrowVenusRequest, carried across hits so that partial phases add up.
	/// Reset on Init and Rebirth.
	/// </summary>
	protected float mHpDecreaseAccumulation;
	
	// used when indicate a unit being hit
	private bool mNeedMove;        //indicate whether need to move root node(SyncStartIdle)
	/// <summary>
	/// Time of the last hit or external force. Update waits WaitInterval after it before snapping
	/// to the synced position.
	/// </summary>
	private float mLastHitTime;
	
	protected List<SerializedAssistant> mRemoteAssistantInFighting = new List<SerializedAssistant>();   //assistants participate in battle
	protected SerializedPlayer mSerializedPlayer = new SerializedPlayer();
	
	// Significant as assistant is destroyed ramdonly, so separate them.
	protected List<Assistant> mRemoteAssistants = new List<Assistant>();      // Mind that loesn't include player himself
	protected List<Assistant> mRemoteAssittantsToRemove = new List<Assistant>(); // Significant as "foreach" method used for "mRemoteAssittants".
	
	private GameObject mBloodBar;
	private Timer mBloodTimer;
	
	public int Ping = 0;
	
	public RemotePlayer() : base()
	{
		interpolation = new NetworkTransformInterpolation(this);
		userState = new UserState();
		
		mLastHitTime = 0.0f;
		mNeedMove = false;
		mBloodBar = null;
		mBloodTimer = new Timer();
		// One-second, non-repeating timer that decides how long the blood bar stays visible.
		mBloodTimer.SetTimer(1.0f, false);
		mHpDecreaseAccumulation = 0;
	}
	
	public override void Update()
	{
		// Nothing runs while the entity object is missing or inactive, including assistant updates
		// and queued removals.
		if (entityObject == null || !entityObject.activeSelf)
		{
			return;
		}
		
		base.Update();
		
		interpolation.Loop();
		
		if(IsNoExternalForce())
		{
			//In waiting interval, do not syn position
			float waitInterval = (float)TimeManager.GetInstance().WaitInterval / (float)(1000.0f);
			if ((Time.time - mLastHitTime) > waitInterval)
			{
				// Only after the wait has passed does the interpolated network pose overwrite the
				// local transform, so local movement from a hit is kept during that window.
				entityTransform.position = interpolation.SyncPosition;
				entityTransform.rotation = interpolation.SyncQuaternion;
			}
		}
		else
		{
			// While an external force acts, the hit time keeps refreshing, so the wait is counted
			// from when the force ends.
			mLastHitTime = Time.time;
		}
		
		//========================================
		//Remote Assistant update
		foreach(Assistant assistant in mRemoteAssistants)
		{
			if (assistant.IsActive)
				assistant.Update();
		}
		
		// Sometimes, we better not remove from the list "mRemoteAssistants" which is traveling.
		if (mRemoteAssittantsToRemove.Count > 0)
		{
			GameWorld world = GameWorld.GetInstance();
			// Each queued assistant leaves the game, is dropped from the active list and
			// destroyed, and then the queue is emptied.
			foreach(Assistant assistant in mRemoteAssittantsToRemove) 
			{
				assistant.LeaveGame();
				mRemoteAssistants.Remove(assistant); 
				assistant.Destory();					
			}
			mRemoteAssittantsToRemove.Clear();
		}
		
		UpdateBloodBar();
	}
	
	public override void LateUpdate()
	{
		base.LateUpdate();

		foreach(Assistant assistant in mRemoteAssistants)
		{
			assistant.LateUpdate();
		}
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();

		foreach(Assistant assistant in mRemoteAssistants)
		{
			assistant.FixedUpdate();
		}
	}

	// inherited from GameUnit
	public override void Init()
	{
		// InitFighting runs before base.Init. The serialized data is read and abilities refreshed
		// only after the base setup and the idle state.
		InitFighting();
		
		base.Init();
		
		entityObject.name = userID.ToString();
		
        base.SetState(PLAYER_IDLE);
		
        OnVenusNumChanged();
		
		mHpDecreaseAccumulation = 0;
		
		Read(mSerializedPlayer);
		RefreshAbilities(mSerializedPlayer);
		
	}
	
	public override void OnDead()
	{
	}
	
	private static void PostStartBattle(RemotePlayer player, GameObject playerObject)
	{
		// Shared by both StartBattle branches: the object is detached, reset to the origin and
		// bound before Init, and DropAtSpawnPosition then places it.
		playerObject.transform.parent = null;
		playerObject.transform.position = Vector3.zero;
		playerObject.transform.rotation = Quaternion.identity;
		player.SetObject(playerObject);
		player.Init();
		player.DropAtSpawnPosition();
		player.CreateRemoteFightingAssistant();
		
	}
	public void StartBattle() 
	{
		Read(mSerializedPlayer);
		
		int skillModelType = this.GetSkillTree().GetFinalSkillModelType();
		string resPath = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillModelType);
		// if (skillmodelType == -1) not found, use default m_FighterID to allocate the entity
		if (-1 == skillModelType)
		{
			GameObject playerObject = ObjectPool.sGetInstance().Allocate(resPath);
			PostStartBattle(this, playerObject);
		}
		else
		{
			GameObject skillObject = AllPlayerConfig.GetBySkillMode(skillModelType);
			GameObject playerObject = Object.Instantiate(skillObject) as GameObject;
			playerObject.SetActive(true);
			playerObject.transform.parent = null;
			PostStartBattle(this, playerObject);
			
		}
		
	}
	
	public void RefreshAvatar()
	{
		Read(mSerializedPlayer);
		
		int skillModelType = this.GetSkillTree().GetFinalSkillModelType();
		string resPath = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillModelType);
		// Always takes a pooled object, even for model types that StartBattle instantiates from a
		// prefab. It swaps the object in without calling Init.
		GameObject playerObject = ObjectPool.sGetInstance().Allocate(resPath);
		playerObject.transform.parent = null;
		playerObject.transform.position = Vector3.zero;
		playerObject.transform.rotation = Quaternion.identity;
		this.SetObject(playerObject);
	}
	
	public override void StartBeHit()
	{
		// The player whose ID matches the lobby's FlagPlayerID never enters the hit state; the
		// floating override below does the same.
		if (Lobby.GetInstance().FlagPlayerID != this.GetUserID())
		{
			base.SetState(BE_HIT_STATE);
		}
	}
	public override void StartBeFloatingHit()
	{
		//hit to float
		if (Lobby.GetInstance().FlagPlayerID != this.GetUserID())
		{
			base.SetState(FLOATING_STATE);
		}
	}
	
	public override void StartGetDown()
	{
		RealSetState(Player.GET_DOWN_STATE);
	}
	
	public override void StartLying()
	{
		RealSetState(Player.LYING_STATE);
	}
	
	public override void StartGetUp()
	{
		RealSetState(GET_UP_STATE);
	}
	
	public override void StartIdle()
	{
		RealSetState(Player.PLAYER_IDLE);
	}

	public override bool CanChangeToFloatingState(DamageProperty dp)
	{
		// While mCatchFlag is set, the player can be neither floated nor hit, whatever the base
		// rules allow.
		return !mCatchFlag && base.CanChangeToFloatingState(dp);
	}
	
	public override bool CanChangeToHitState(DamageProperty dp)
	{
		return !mCatchFlag && base.CanChangeToHitState(dp);
	}
	
	public override void SetState(PlayerState state)
	{
		// Only frozen and stun are handled: each sends a HitToFrozenRequest with its duration
		// before changing state. Any other state passed in is ignored. The Start overrides use
		// RealSetState instead.
		if (state == PLAYER_FROZEN_STATE)
		{
			HitToFrozenRequest request = new HitToFrozenRequest(this, FrozenTime, Frozen.HIT);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			base.SetState(state);
		}
		else if (state == STUN_STATE)
		{
			HitToFrozenRequest request = new HitToFrozenRequest(this, mStunTime, Frozen.HYPNOTIZE);
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
			base.SetState(state);
		}
	}
	
	private void AddAssistant(SerializedAssistant[] assistants)
	{
		// Replaces the fighting list with the valid entries of the received array; invalid slots
		// are dropped.
		mRemoteAssistantInFighting.Clear();
		foreach (SerializedAssistant assistant in assistants)
		{
			if (assistant.IsValid())
			{
				mRemoteAssistantInFighting.Add(assistant);
			}
		}
	}
	
	public void CreateRemoteFightingAssistant()
	{
		GameWorld gameWorld = GameWorld.GetInstance();
		
		// Clear reset vector latest.
		mRemoteAssistants.Clear();
		
		foreach (SerializedAssistant assistant in mRemoteAssistantInFighting)
		{
			// Builds one Assistant per entry whose type is not CREATURE_NONE and copies its data
			// in with Read. isPalace is true whenever mColorTeamSkill differs from 200.
			ECreatureType creatureClassId = (ECreatureType)assistant.mType;
			if (creatureClassId != ECreatureType.CREATURE_NONE)
			{
				bool isPalace = (assistant.mColorTeamSkill != 200);
				Assistant a = gameWorld.CreateByCreatureType(this, creatureClassId, isPalace);
				if (a != null)
				{
					a.Read(assistant);
					mRemoteAssistants.Add(a);
				}
				else
				{
					Debug.Log("incorrect assistant type!");
				}
			}
		}
	}
	
	public void RemoveAssistant(Assistant assistant)
	{
		// Only queues the assistant, and Update destroys it later. Calling this while assistants
		// are being iterated leaves that list untouched.
		mRemoteAssittantsToRemove.Add(assistant);
	}
	
	public override void RemoveEnemyCheckHitTimer(GameUnit enemy)
	{
		if (IsValid())
		{
			base.RemoveEnemyCheckHitTimer(enemy);
			
			// The enemy's hit timer is removed from each assistant too, but only while this player
			// is valid.
			foreach (Assistant assistant in mRemoteAssistants)
			{
				assistant.RemoveEnemyCheckHitTimer(enemy);
			}
		}
	}
	
	// used to clean up all ICheckHitTimer, called when sync hit
	public override void CleanCheckHitTimer()
	{
		base.CleanCheckHitTimer();
		foreach (Assistant assistant in mRemoteAssistants)
		{
			assistant.CleanCheckHitTimer();
		}
	}
	
	public override GameUnit[] GetAllUnits()
	{
		// The shared mAllGameUnits list is reused, but a new array is returned: this player first,
		// then the assistants.
		mAllGameUnits.Clear();
		mAllGameUnits.Add(this);
		mAllGameUnits.AddRange(mRemoteAssistants.ToArray());
		
		return mAllGameUnits.ToArray();
	}
	
	public override void Destory()
	{
		GameWorld gameWorld = GameWorld.GetInstance();
		if (mRemoteAssistants.Count > 0)
		{
			// Assistants leave and are destroyed before the player itself. The blood bar goes back
			// to the HUD pool last.
			foreach (Assistant assistant in mRemoteAssistants)
			{
				assistant.LeaveGame();
				assistant.Destory();
			}
			mRemoteAssistants.Clear();
		}
		
		this.LeaveGame();
		base.Destory();
		
		if (mBloodBar != null)
		{
			ObjectPool.sGetInstance().HUDDeallocate(mBloodBar);
			mBloodBar = null;
		}
	}
	
	public override void EndHit()
	{
		// Restarts the wait in Update, so the synced pose is held off for another WaitInterval
		// after a hit ends.
		mLastHitTime = Time.time;
		mNeedMove = true;
	}
	
	protected override void ShowBloodBar()
	{
		// A bar already on screen keeps its running timer; only a new bar starts the one-second
		// timer.
		if (mBloodBar == null)
		{
			mBloodBar = HUDManager.GetInstance().DisplayBloodbar(InGameHUD.GetInstance().RedBloodBar);
			mBloodTimer.SetTimer(1.0f, false);
		}
	}
	
	private void UpdateBloodBar()
	{
		if (null != mBloodBar)
		{
			// Until the timer is ready, the bar follows a point one unit above the player and
			// shows HpPercent. After that it goes back to the HUD pool.
			if (!mBloodTimer.Ready())
			{
				Transform playerTransform = GetTransform();
				if (playerTransform != null)
				{
					Vector3 barPos = GetScreenPos(playerTransform.position + new Vector3(0, 1, 0));
					mBloodBar.transform.localPosition = barPos;
					
					mBloodBar.GetComponentInChildren<UIFilledSprite>().fillAmount = HpPercent;
				}
			}
			else
			{
				ObjectPool.sGetInstance().HUDDeallocate(mBloodBar);
				mBloodBar = null;
			}
		}
	}
	
	public override bool OnHpChange()
	{
		// Acts only in flag mode while the game mode plays CatchFlag, and it always returns false.
		if (!IsFlagMode() || GameApp.GetInstance().GetGameMode().ModePlay != Mode.CatchFlag)
		{
			return false;
		}
		
		mHpDecreaseAccumulation += mDecreaseHP;
		int perLoseNum = GameWorld.GetInstance().GetVenusLoseNum();
		float hp = GameWorld.GetInstance().GetVenusLosePhase(this.MaxHp);
		
		int num = 0;
		// Each full phase of lost HP adds perLoseNum to num. Example: phase 100, accumulation 250
		// and perLoseNum 2 give num 4, leaving 50 for later hits.
		while (mHpDecreaseAccumulation >= hp)
		{
			num += perLoseNum;
			mHpDecreaseAccumulation -= hp;
		}
		
		if (num > 0) 
		{
			ThrowVenusRequest request = new ThrowVenusRequest(num, GetUserID(), GetPosition());
			GameApp.GetInstance().GetNetworkManager().SendRequest(request);
		}
		
		return false;
	}
	
	public override void Rebirth()
	{
		base.Rebirth();
		mHpDecreaseAccumulation = 0;
	}
	
	public override bool IsLocal()
	{
		return false;
	}

	public void InitWithRemoteData(PlayerInfo playerInfo)
	{
		// link the player
		playerInfo.serializedPlayer.SetOwner(this);
		// The received data objects are bound to this player before being stored.
		foreach (RemoteSerializedAssistant assistant in playerInfo.assistants)
		{
			assistant.SetOwner(this);
		}

		SetUserID(playerInfo.channelID);
		SetDisplayName(playerInfo.roleName);
		SetSeatID(playerInfo.seatID);
		
		mSerializedPlayer = playerInfo.serializedPlayer;
		AddAssistant(playerInfo.assistants);
		
	}
	
	// this must happen after construction of equipped skills
	public void ActiveSkillManager()
	{
		ApplyPassiveSkill();
		ApplySkillImprovement();
		
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
		if (null != mBloodBar)
		{
			ObjectPool.sGetInstance().HUDDeallocate(mBloodBar);
			mBloodBar = null;
		}
	}
	
	public override void ReSpawnAtPoint(int pointIndex)
	{
		base.ReSpawnAtPoint(pointIndex);
		
		// when remote player is created, the transform is not ready in base.ReSpawnAtPoint
		// so interpolation is not initialized, and hence when he is activated interpolation is not clean
		// causing lots of wrong frames of remote player
		// so we explically clean the interpolation and set the transform.
		
		if (entityTransform != null)
		{
			interpolation.Clean();
			// Seeds the cleaned interpolation with the current position, yaw and network time in
			// the idle state.
			byte stateId = PlayerStateTable.GetStateId(PLAYER_IDLE);
			UpdateTransform(GetPosition(), entityTransform.eulerAngles.y, TimeManager.GetInstance().NetworkTime, stateId);
		}
	}
	
	public override void ActiveAfterSkill()
	{
		// Passes true to the bool overload and only logs a warning if it fails.
		if (!ActiveAfterSkill(true))
		{
			Debug.LogWarning("Remote Player Active Skill failed!");
		}
	}
	
	public float SkillModifyRate(EParamName paramType)
	{
		// The first valid fighting assistant with mTeamSkill 205 sets the HP rate to
		// StrongMaxHpRate. Any other parameter, or HP with no such assistant, gives 0.
		float rate = 0;
		switch (paramType)
		{
		case EParamName.HP:
		{
			foreach (SerializedAssistant assistant in mRemoteAssistantInFighting)
			{
				if (assistant.IsValid() && assistant.mTeamSkill == 205)
				{
					rate = CreatureParameter.GetInstance().TeamSkillConfig.StrongMaxHpRate;
					break;
				}
			}
		}
			break;
		default:
			break;
		}
		
		return rate;
	}
	
	public int GetTotalHpImproved()
	{
		return GameWorld.GetInstance().GetTotalHpImproved(mRemoteAssistantInFighting);
	}
	
	public int GetTotalAttackImproved()
	{
		return GameWorld.GetInstance().GetTotalAttackImproved(mRemoteAssistantInFighting);
	}
	
	public int GetTotalDefenseImproved()
	{
		return GameWorld.GetInstance().GetTotalDefenseImproved(mRemoteAssistantInFighting);
	}
	
	/// <summary>
	/// Same setup as PostStartBattle, followed by applying passive skills and respawning at the
	/// seat's point, which also reseeds interpolation.
	/// </summary>
	private static void PostCreateInBattle(RemotePlayer remotePlayer, GameObject playerObject)
	{
		playerObject.transform.parent = null;
		playerObject.transform.position = Vector3.zero;
		playerObject.transform.rotation = Quaternion.identity;
		remotePlayer.SetObject(playerObject);
		remotePlayer.Init();
		remotePlayer.DropAtSpawnPosition();
		remotePlayer.CreateRemoteFightingAssistant();
		remotePlayer.ActiveSkillManager();
		remotePlayer.ReSpawnAtPoint(remotePlayer.GetSeatID());
	}
	
	public void CreateInBattle()
	{
		Read(mSerializedPlayer);

		int skillModelType = this.GetSkillTree().GetFinalSkillModelType();
		string resPath = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillModelType);
		// if (skillmodelType == -1) not found, use default m_FighterID to allocate the entity
		if (-1 == skillModelType)
		{
			GameObject playerObject = ObjectPool.sGetInstance().Allocate(resPath);
			PostCreateInBattle(this, playerObject);
		}
		else
		{
			GameObject skillObject = AllPlayerConfig.GetBySkillMode(skillModelType);
			GameObject playerObject = Object.Instantiate(skillObject) as GameObject;
			playerObject.SetActive(true);
			playerObject.transform.parent = null;
			PostCreateInBattle(this, playerObject);
			
		}
	}

	public override void SyncStartIdle()
	{
		// Applies the state decoded from the latest synced ID. Get-down, floating, lying, get-up
		// and hit states are not applied here; they come through the Start overrides.
		PlayerState syncState = PlayerStateTable.GetState(interpolation.StateId);
		if (syncState != Player.GET_DOWN_STATE && syncState != Player.FLOATING_STATE 
			&& syncState != Player.LYING_STATE && syncState != Player.GET_UP_STATE
			&& syncState != Player.BE_HIT_STATE)
			RealSetState(syncState);
	}
}
