/*
 * Runs the player-controlled character as a GameUnit driven by a state machine of shared static
 * PlayerState objects. SetState and RealSetState end the old state and start the new one, and
 * Update hands each frame to the current state before refreshing HUD, name tag, flag-mode speed
 * and invincibility. Melee hits come from SetFightType, which picks one of the NormalAttackSkill
 * entries and sizes WeaponCollider, and DoAttack, which tests collider bounds against enemies and
 * either applies damage or sends network requests. Two parallel slot arrays track assistants for
 * following, revival and flag mode, and flag mode swaps the avatar and rescales stats from the
 * team size. The constructor runs InitConfig, and Init must run later to bind the scene object,
 * input and HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Player : GameUnit
{
    /// <summary>
    /// Starts at 4 and is replaced in InitFighting by the config radius or the fallback default;
    /// FindTargetRadius, AutoTurn and the parameterless FindHelpAttackTarget search within it.
    /// </summary>
    protected float mAutoTargetRange = 4.0f;
    /// <summary>
    /// Size of both mPositionSlots and mAssists; GetUnit separately accepts only assistant indices
    /// 0 and 1, which matches this count.
    /// </summary>
    private const int PositionSlotNum = 2;
    /// <summary>
    /// Rotation rate in radians per second: UpdateDirection, UpdateMove pass Time.deltaTime times
    /// this value to TurnAround, which scales it again by mTurnAroundSpeed.
    /// </summary>
    private float      mTurnSpeed;		// 角色的转向速度，由动画所决定
    /// <summary>
    /// Experience cap applied by AddExperience; Init fills it with the experience required at level
    /// 25.
    /// </summary>
    float MaxExp;

    /// <summary>
    /// Null until Init first calls SetState, which is why RealSetState only calls End when a
    /// previous state exists.
    /// </summary>
    public PlayerState mPlayerState = null; // 当前动画
    protected InputController mInputController;

    /// <summary>
    /// These are static, so every Player shares the same state instances, and state checks across
    /// this class compare references against these fields rather than types.
    /// </summary>
    public static PlayerState MOVE_STATE = new PlayerMoveState();
    /// <summary>
    /// The three advanced attacks are never in the default combo chain; Read places one of them in
    /// the fifth combo step according to the final skill's model type.
    /// </summary>
    public static PlayerState MELEE_ATTACK_STATE_INSPIRE = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.AttackInspire,
        mFightType = EFightType.EATTACK_INSPIRE,
        mShouldNotTurn = true
    };
    public static PlayerState MELEE_ATTACK_STATE_AllATTACK = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.AttackAllAttack,
        mFightType = EFightType.EATTACK_ALLATTACK,
        mShouldNotTurn = true
    };
    public static PlayerState MELEE_ATTACK_STATE_BERSERKER = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.AttackBerserker,
        mFightType = EFightType.EATTACK_BERSERKER,
        mShouldNotTurn = true
    };
    public static PlayerState MELEE_ATTACK_STATE_04 = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.Attack04,
        mFightType = EFightType.EATTACK_FOUR,
        mShouldNotTurn = true
    };
    public static PlayerState MELEE_ATTACK_STATE_03 = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.Attack03,
        mFightType = EFightType.EATTACK_THREE
    };
    public static PlayerState MELEE_ATTACK_STATE_02 = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.Attack02,
        mFightType = EFightType.EATTACK_TWO
    };
    /// <summary>
    /// First step of the combo chain; only the animation is set, so its fight type is whatever
    /// PlayerMeleeAttackState defaults to.
    /// </summary>
    public static PlayerState MELEE_ATTACK_STATE = new PlayerMeleeAttackState()
    {
        mAnim = EPlayerAnim.MeleeAttck
    };
    public static PlayerState PRE_MELEE_ATTACK_STATE_04 = new PlayerPreAttack04State();
    public static PlayerState PLAYER_IDLE = new PlayerIdleState();
    public static PlayerState BE_HIT_STATE = new PlayerBeHitState();
    public static PlayerState STUN_STATE = new PlayerStunState();
    public static PlayerState FLOATING_STATE = new PlayerFloatingState();
    public static PlayerState GET_UP_STATE = new PlayerGetUpState();
    public static PlayerState GET_DOWN_STATE = new PlayerGetDownState();
    public static PlayerState LYING_STATE = new PlayerLyingState();
    public static PlayerState AUTO_MOVE_STATE = new PlayerAutoMoveState();
    public static PlayerState MOVE_FORWARD_STATE = new PlayerMoveForward();
    public static PlayerState DEAD_STATE = new PlayerDeadState();
    public static PlayerState PLAYER_INFECT_STATE = new PlayerInfectSkillState();
    public static PlayerState PLAYER_FART_STATE = new PlayerFartState();
    public static PlayerState PLAYER_INFECT_WITHOUT_CAPTURE = new PlayerInfectWithoutCaptureState();
    public static PlayerState PLAYER_SPRAY_STATE01 = new PlayerSprayState01();
    public static PlayerState PLAYER_SPRAY_STATE02 = new PlayerSprayState();
    /// <summary>
    /// Static initializers run in textual order, so PLAYER_IDLE must stay declared above this field
    /// or mNextState would be captured as null.
    /// </summary>
    public static PlayerState PLAYER_SPRAY_STATE03 = new PlayerPlayAnimState() 
	{
		mAnim = EPlayerAnim.Spray03,
		mNextState = PLAYER_IDLE,
		mIsInvincible = true
	};
    public static PlayerState PLAYER_CRAZY_RUSH_STATE01 = new PlayerCrazyRushState01();
    public static PlayerState PLAYER_CRAZY_RUSH_STATE02 = new PlayerCrazyRushSkillState();
    public static PlayerState PLAYER_CRAZY_RUSH_STATE03 = new PlayerPlayAnimState()
	{
		mAnim = EPlayerAnim.CrazyRush03,
		mNextState = PLAYER_IDLE,
		mIsInvincible = true
	};
    public static PlayerState PLAYER_FROZEN_STATE = new PlayerFrozenState();

    public static PlayerState ONLINE_SHOOTING_STATE = new OnlinePlayerShotState();
    /// <summary>
    /// Plays the Attack04 animation and then moves to ONLINE_SHOOTING_STATE, which for the same
    /// initializer-order reason must be declared before this field.
    /// </summary>
    public static PlayerState ONLINE_PRE_SHOT_STATE = new PlayerPlayAnimState()
    {
        mAnim = EPlayerAnim.Attack04,
        mNextState = ONLINE_SHOOTING_STATE,
        mIsInvincible = true
    };
    public static PlayerState ONLINE_POST_SHOT_STATE = new OnlinePlayerPostShotState()
    {
        mAnim = EPlayerAnim.Fart,
        mNextState = PLAYER_IDLE,
        mIsInvincible = true
    };
    public static PlayerState ONLINE_POISON_GAS_STATE = new OnlinePlayerPoisonGasState();
    public static PlayerState ONLINE_CRAZY_RUSH = new OnlinePlayerCrazyRush();

    /// <summary>
    /// Assigned by InitFighting from GameWorld; InitParam and InitSkill only read it when it is
    /// non-null.
    /// </summary>
    protected FightConfig mFightConfig;
    // 仅执行攻击动作的攻击
    protected ICharacterSkill mCurrentMeleeAttackSkill = null;
    /// <summary>
    /// Seven entries that InitSkill initializes in order from EATTACK_ONE through
    /// EATTACK_BERSERKER; SetFightType indexes this array with the integer value of the fight type,
    /// so those enum values must map to indices 0 to 6 in that order.
    /// </summary>
    private NormalAttackSkill[] mMeleeAttackSkills = new NormalAttackSkill[] 
	{ 
		new NormalAttackSkill(),
        new NormalAttackSkill(),
        new NormalAttackSkill(),
        new NormalAttackSkill(),
        new NormalAttackSkill(),
        new NormalAttackSkill(),
        new NormalAttackSkill()
	};

    /// <summary>
    /// Used instead of the indexed skills when SetFightType is called with isHuge; InitSkill
    /// initializes it from EATTACK_Huge_ONE and registers it as CF_NormalAttack.
    /// </summary>
    private NormalAttackSkill mCFNormalAttackSkill = new CatchFlagNormalAttackSkill();
    /// <summary>
    /// Default of 1 is overwritten by InitEquip with the interval of the last accessory whose
    /// interval parameter is non-zero.
    /// </summary>
    public float mChainIntervalTime = 1f;

    /// <summary>
    /// Full cone angle in degrees; every user halves it, so a value of 90 means targets up to 45
    /// degrees either side of the facing direction.
    /// </summary>
    protected float mAutoTargetAngle;
    protected ComboManager mComboManager = null;
    // 当连击到一定数量时，自动瞄准时选取的目标对象
    protected GameUnit rangeTarget;
    protected SkillTree mSkillTree = null;
    protected ICharacterSkill mFinalSkill = null;

    public bool IsAutoCombo;
    public bool InputFireTriggered;    // 仅当杯玩家主动碰到了其他角色，才会执行连击。为了区分在陷阱而进入状态的
    public GameUnit mChainTarget = null;

    /// <summary>
    /// Cosine of half the assist search angle, computed in Init; a target qualifies when the dot
    /// product of the search direction and the direction to the target is at least this value, so a
    /// 90 degree angle gives cos 45 degrees, about 0.707.
    /// </summary>
    private float mAssistFindTargetCos;		// 助攻来找目标的角度
    private float mAssistFindTargetRadius;	// 助攻查找的范围
    /// <summary>
    /// Same cosine computed from the config's AutoTargetAngle; the parameterless
    /// FindHelpAttackTarget uses it with mAutoTargetRange.
    /// </summary>
    private float mPlayerFindTargetCos;
    /// <summary>
    /// When true, FindTargetRadius and FindTargetAngle return the player's own auto-target radius
    /// and half angle; when false, they return the assist values.
    /// </summary>
    public bool mIsPlayerFindTarget;     //用来判断，现在是玩家自己寻敌，还是要用默认的寻敌方式

    /// <summary>
    /// Set only when a FightConfig exists; the squared copies let distance checks compare squared
    /// magnitudes without a square root, and in the fallback path all four stay at zero.
    /// </summary>
    public float ComboIdleDistance;
    public float ComboFollowDistance;
    public float ComboIdleDistanceSqr;
    public float ComboFollowDistanceSqr;

    public float chainTime;

    public Transform FloatingTransfrom;

    public int moneyInScene;
    public int oreInScene;
    public int MithrilInScene;//stone
    public int ConvertionPotionInScene;

    /// <summary>
    /// Only a local player's medicine is initialized and shown by Init; Deactivate still calls
    /// Deactivate on it for every player.
    /// </summary>
    public MedicineInGame mMedicinal = new MedicineInGame();

    // Multiplayer related
    protected int userID;
    /// <summary>
    /// Selects the spawn point in DropAtSpawnPosition and DropAtSpawnPositionVS and is appended to
    /// a guest's display name.
    /// </summary>
    protected byte seatID;
    // 玩家名字
    protected Transform mHeaderNamePos;
    protected GameObject mPlayerName;
    // 武器碰撞
    SphereCollider WeaponCollider;
    /// <summary>
    /// Read sets this to true when the skill tree reports a final skill model type; nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool IsAdvance;

    // 胜利-失败-掉线-积分
    public int Score;
    public int Win;
    public int Lose;
    public int Offline;
    // 本体碰撞
    private Collider bodyCollider;
    SphereCollider InfectSkillCollider;
    SphereCollider PoisonGasCollider;
    CharacterInfectSkill mInfectSkill;

    public float MoveToIdleTime;

    /// <summary>
    /// Child transforms found in AfterObjectInit; the left and right ones become the target
    /// positions of the assistants in slots 0 and 1, and the centre one's local z becomes the
    /// forward offset used by FindHelpAttackTargetPosition, which stays 0 when that child is
    /// missing.
    /// </summary>
    private Transform mHelpAttackTargetTransform = null;
    private Transform mHelpAttackTargetTransformL = null;
    private Transform mHelpAttackTargetTransformR = null;
    private float mHelpAttackTargetPositionLength = 0.0f;

    /// <summary>
    /// True while in flag mode; PostEnterFlagMode and PostExitFlagMode are the only places here
    /// that change it, and it switches direction handling, VFX sizes and friction.
    /// </summary>
    protected bool mCatchFlag;
    /// <summary>
    /// Holds BaseMoveSpeed from before flag mode so PostExitFlagMode can restore it after the
    /// flag-mode slowdown.
    /// </summary>
    protected float mMoveSpeed;
    /// <summary>
    /// Unscaled attack power set by RefreshAbilities; flag mode multiplies it by a team-size factor
    /// and leaving flag mode writes it back to AttackPower.
    /// </summary>
    protected float mBaseAttackPower;
    /// <summary>
    /// Max HP saved on entering flag mode so TuneOnlineTeam can rescale from it and
    /// PostExitFlagMode can restore it.
    /// </summary>
    protected int mOrignMaxHp;
    protected ICharacterSkill mOrignChainSkill;
    public int CurvedShotCount;
    public bool StartCircle;

    /// <summary>
    /// Parallel to mAssists: NONE means free, ALIVE means occupied, and IN_DEAD keeps the dead
    /// assistant's reference so it can be revived or replaced.
    /// </summary>
    private EAssistantSlotState[] mPositionSlots = new EAssistantSlotState[PositionSlotNum];
    public Assistant[] mAssists = new Assistant[PositionSlotNum];
    /// <summary>
    /// Flag mode sets both multipliers from the online parameters and exit resets them to 1;
    /// TurnAround multiplies every turn step by mTurnAroundSpeed.
    /// </summary>
    protected float mAnimationSpeed = 1.0f;
    protected float mTurnAroundSpeed = 1.0f;
    /// <summary>
    /// In flag mode, the last input direction with magnitude above 0.1; it is kept after the stick
    /// is released so the heavy avatar keeps turning toward it.
    /// </summary>
    protected Vector3 mTargetDirection = Vector3.zero;

    public Player()
    {
        // Runs before Init, so the creature type and animation name table are in place before any
        // state is started.
        mCreatureType = ECreatureType.PLAYER;
        mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.NormalPlayer);
        // InitConfig reads GameWorld singletons and config assets, so it runs only when the player
        // loop is active and not when the object is constructed in edit mode.
        if (Application.isPlaying)
        {
            InitConfig();
        }
        MatchVenusNum = 0;
        RoundVenusNum = 0f;
    }

    /// <summary>
    /// 各种状态
    /// </summary>
    /// <value>The current state.</value>
    public PlayerState CurrentState
    {
        get
        {
            return mPlayerState;
        }
    }

    public ICharacterSkill CurrentMeleeAttackSkill
    {
        get { return mCurrentMeleeAttackSkill; }
    }

    public float FindTargetRadius
    {
        get
        {
            // Radius for whichever search mode mIsPlayerFindTarget selects.
            return mIsPlayerFindTarget ? this.mAutoTargetRange : mAssistFindTargetRadius;
        }
    }

    public float FindTargetAngle
    {
        get
        {
            // Returns a half angle in degrees, for example 60 when the configured full angle is
            // 120.
            return mIsPlayerFindTarget ? mAutoTargetAngle * 0.5f : mFightConfig.AssistFindTargetAngle * 0.5f;
        }
    }
    
    public FloatingState PlayerFloatingState
    {
        get;
        set;
    }
    
    public float FloatingSpeed
    {
        get;
        set;
    }

    public float FloatingTime
    {
        get;
        set;
    }

    public bool IsRoomMaster
    {
        get;
        set;
    }

    /// <summary>
    /// 初始化预配置好的对象，即该对象是在编辑器里生成好的
    /// </summary>
    void InitConfig()
    {
        this.GameUnitType = EGameUnitType.PLAYER;

        InitEquip();
        InitPSkillManager();
        InitFighting();
        InitParam();

        this.InitSkill();
    }

    // 初始化一个实体对象，即这个对象里没有其他物理对象，只有孤零零的它
    public override void Init()
    {
        // Equipment is copied from the serialized player before base.Init and before
        // mEquipments.Init so both see the saved loadout.
        mEquipments.DeepCopy(GameWorld.GetInstance().GetSerializedPlayer().mEquipments);
        base.Init();
        mEquipments.Init();
        AttachHalo();
        // A fresh InputController is created on every Init and started immediately; Restart later
        // calls Begin again and Deactivate calls End.
        mInputController = new InputController();
        mInputController.Init();
        mInputController.Begin();
        mInputController.MoveToIdleTime = MoveToIdleTime; 
        this.HatredScale = 1.0f;

        // First state of the session; because mPlayerState is still null on the first call, no End
        // is called on a previous state.
        this.SetState(PLAYER_IDLE);
        mChangeShaderActive = true;

        this.moneyInScene = 0;
        this.oreInScene = 0;
        this.MithrilInScene = 0;
        this.ConvertionPotionInScene = 0;

        mComboManager = ComboManager.sGetInstance();
        // 0.01745329 converts degrees to radians and the angle is halved to a cone half-width, so
        // a 60 degree angle gives cos(30°) ≈ 0.866.
        mAssistFindTargetCos = Mathf.Cos(0.01745329f * mFightConfig.AssistFindTargetAngle * 0.5f);
        mPlayerFindTargetCos = Mathf.Cos(0.01745329f * mFightConfig.AutoTargetAngle * 0.5f);
        mAssistFindTargetRadius = mFightConfig.AssistFindTargetRadius;// 助攻查找的范围

        // Only the locally controlled player initializes the medicine inventory and shows its HP
        // and revive bottle counts.
        if (IsLocal())
        {
            mMedicinal.Init();

            mMedicinal.MedicineDisplay(MedicinalType.BOTTLE_HP);
            mMedicinal.MedicineDisplay(MedicinalType.BOTTLE_LIFE);
        }

        mBuffController.mBuffList.Clear();

        // AfterObjectInit needs entityObject, so it runs after base.Init has bound the scene
        // object.
        AfterObjectInit();
        InitPortrait();

        // Moves the CharacterController 10 units down so it collides with and rests on whatever
        // ground lies below the spawn position.
        characterController.Move(new Vector3(0.0f, -10.0f, 0.0f));

        MaxExp = GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(25);

        // Both slots are emptied without calling Destory on any assistant they referenced.
        for (int i = 0; i < PositionSlotNum; ++i)
        {
            mAssists[i] = null;
            mPositionSlots[i] = EAssistantSlotState.NONE;
        }
    }

    /// <summary>
    /// Binds the HUD portrait; the HP bar and HP text are the first UIFilledSprite and first
    /// UILabel found under it.
    /// </summary>
    private void InitPortrait()
    {
        soldierUiObj = InGameHUD.GetInstance().PlayerPortrait;
        soldierUiObj.SetActive(true);
        mHudHp = soldierUiObj.GetComponentInChildren<UIFilledSprite>();
        mHudHpNum = soldierUiObj.GetComponentInChildren<UILabel>();
    }


    /// <summary>
    /// Binds everything that lives on the current avatar model, which is why both RefreshAvatar
    /// overloads call it again after swapping the model.
    /// </summary>
    private void AfterObjectInit()
    {
        // 刷一下武器的碰撞体
        ExtractWeaponCollider();

        {
            Transform trans = entityObject.transform.FindChild("InfectVolume");
            if (trans)
            {
                // The cast yields null if the child's collider is not a sphere; DoAttack later
                // writes to this collider's radius for Infect and CrazyRush.
                InfectSkillCollider = trans.collider as SphereCollider;
            }
            else
            {
                InfectSkillCollider = null;
            }
        }

        {
            // Unlike the infect volume, this keeps its previous reference when the child is
            // absent.
            Transform trans = entityObject.transform.FindChild("PoisonGasVolume");
            if (null != trans)
            {
                PoisonGasCollider = trans.collider as SphereCollider;
            }
        }

        mHelpAttackTargetTransform = entityObject.transform.FindChild("HelpAttackPosition");
        mHelpAttackTargetTransformL = entityObject.transform.FindChild("HelpAttackPositionL");
        mHelpAttackTargetTransformR = entityObject.transform.FindChild("HelpAttackPositionR");
        if (mHelpAttackTargetTransform != null)
        {
            // The local z of the centre help-attack child is the distance ahead at which
            // help-attack points are placed.
            mHelpAttackTargetPositionLength = mHelpAttackTargetTransform.localPosition.z;
        }

        // 刷一下NAME的位置
        mHeaderNamePos = entityObject.transform.FindChild("HeadName").transform;
        // The pooled name tag is allocated once and reused across avatar swaps; Destory returns it
        // to the pool.
        if (mPlayerName == null)
        {
            mPlayerName = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().RemotePlayerName);
        }
        if (GameApp.GetInstance().GetGameMode().IsSingle())
        {
            mPlayerName.SetActive(false);
        }
        DisplayVenusNum();

        // Resets to the first combo attack and sizes WeaponCollider, so ExtractWeaponCollider must
        // have found a weapon collider above.
        SetFightType(EFightType.EATTACK_ONE);

        // These two children give the follow offsets that GetAssistPosition and
        // RetachAssistantPosition copy onto each assistant.
        FollowTransform[0] = entityObject.transform.FindChild("Position1");
        FollowTransform[1] = entityObject.transform.FindChild("Position2");

        Transform bodyTransform = entityObject.transform.FindChild("bodyCollider");
        if (bodyTransform != null)
        {
            bodyCollider = bodyTransform.collider;
        }
        else
        {
            bodyCollider = null;
        }

        // Outside multiplayer the capsule's shape is copied onto the CharacterController and the
        // separate body collider is disabled and dropped, so GetBodyCollider falls back to the
        // base implementation; in multiplayer the capsule stays and is used for hit tests.
        if (bodyCollider != null)
        {
            if (!GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                var cc = this.entityObject.collider as CharacterController;
                var cap = this.bodyCollider as CapsuleCollider;
                cc.radius = cap.radius;
                cc.height = cap.height;
                cc.center = cap.center;
                bodyCollider.enabled = false;
                bodyCollider = null;
            }
        }
    }

    /// <summary>
    /// Builds a parameter array sized by PARAM_NUM; the assist radius entries are filled only when
    /// a config exists, and the remaining entries get fixed values.
    /// </summary>
    void InitParam()
    {
        mParam = new CreatureParam();
        mParam.mParams = new float[(int)EParamName.PARAM_NUM];
        if (mFightConfig != null)
        {
            mParam.mParams[(int)EParamName.ASSIST_FIND_TARGET_RADIUS] = mFightConfig.AssistFindTargetRadius;
            mParam.mParams[(int)EParamName.ASSIST_FIND_TARGET_RADIUS_SQR] = mFightConfig.AssistFindTargetRadius * mFightConfig.AssistFindTargetRadius;
        }
        mParam.mParams[(int)EParamName.CRAZE_INFECT_COOLDOWN] = 5.0f; // 冷却时间
        // Stored as the square of the 5 second cooldown above, so changing one requires changing
        // the other.
        mParam.mParams[(int)EParamName.CRAZE_INFECT_COOLDOWN_SQR] = 25.0f; // 冷却时间 
        mParam.mParams[(int)EParamName.CRAZE_INFECT_COST_POINT] = 10.0f; // 感染消耗能量
        mParam.mParams[(int)EParamName.MAX_TEAM_ENERGY] = 100.0f; // 最大能量值
        mParam.mParams[(int)EParamName.MOVE_SPEED_INCREASE] = 1.0f; 
        mParam.mParams[(int)EParamName.ASSIST_MOVE_SPEED_INCREASE] = 1.0f; 
        mParam.mParams[(int)EParamName.ANIMATION_SPEED_INCREASE] = 1.0f; 
        mParam.mParams[(int)EParamName.ASSIST_ANIMATION_SPEED_INCREASE] = 1.0f;
    }

	public FightConfig GetFightConfig()
	{
		return mFightConfig;
	}

	public override bool InPlayingState()
	{
		// A player counts as playing while it has a scene object and is not in DEAD_STATE,
		// regardless of its HP.
		return (mPlayerState != DEAD_STATE) && (entityObject != null);
	}

    /// <summary>
    /// Virtual so overrides can add work around each switch; ReplayState calls RealSetState
    /// directly and therefore skips any such override.
    /// </summary>
    public virtual void SetState(PlayerState state)
    {
        RealSetState(state);
    }

    /// <summary>
    /// No transition check happens here; callers use CanStateChange. Setting the state that is
    /// already current ends and restarts the same instance, and End receives the next state so the
    /// outgoing one can react to it.
    /// </summary>
    public void RealSetState(PlayerState state)
    {
        if (mPlayerState != null)
            mPlayerState.End(this, state);

        mPlayerState = state;
        mPlayerState.Start(this);
        StateStartTime = Time.time;
    }

	void Start()
	{
	}


	// 刷新一轮，可以作为角色的思考决策
	// 是整个游戏操作的基础部分
	public override void Update()
	{
        // Runs the base update first, then the rest of this method in a fixed order: drop a dead
        // chain target, update the state, apply the hit flash, equipment, name tag, HP HUD,
        // critical tips, flag-mode speed and invincibility expiry.
        base.Update();
        
        // 如果目标已经不是有效对象，则重置
		if (mChainTarget != null && !mChainTarget.InPlayingState())
		{
			mChainTarget = null;
		}

        // 刷新动画状态
        mPlayerState.Update(this);

        // One-shot hit flash: OnHit and BeHitWithOutChangeState clear this flag, and the next
        // Update sets it again and starts the HIT colour, so several hits in one frame give a
        // single flash.
        if (!mChangeShaderActive)
        {
            mChangeShaderActive = true;
            StartChangeColor(EMainColorChange.HIT);
        }

        mEquipments.EquipmentIncreaseChain(this);

        UpdateCameraEffect();

        // 更新姓名的位置
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && mPlayerName != null && mHeaderNamePos != null)
        {
            if (InPlayingState())
            {
                Vector3 nameScreenPos = GetScreenPos(mHeaderNamePos.transform.position);
                mPlayerName.transform.localPosition = nameScreenPos;
                mPlayerName.SetActive(true);
            }
            else
            {
                mPlayerName.SetActive(false);
            }
        }

        // The HP text and bar are rewritten only for the local player and only when
        // IsHpDescChanged reports a change.
        if (IsLocal() && (null != mHudHpNum))
        {
            if (IsHpDescChanged())
            {
                mHudHpNum.text = HpDesc;
                mHudHp.fillAmount = HpPercent;
            }
        }

        UpdateCriticalOrPassive();

        // In flag mode, except while frozen, animation speed is set every frame: to the ratio from
        // the controller's CurrentBuff when a SlowMove buff exists, otherwise back to 1; the -1
        // argument is passed as the duration.
        if (IsFlagMode() && mPlayerState != PLAYER_FROZEN_STATE)
        {
            if (null != mBuffController.GetBuff(EBuffType.SlowMove))
            {
                SlowMoveDebuff curDebuff = (SlowMoveDebuff)mBuffController.CurrentBuff;
                mAnimationChangeSpeedBehaviour.ChangeSpeed(curDebuff.AnimationSlowRatio, -1.0f);
            }
            else
            {
                mAnimationChangeSpeedBehaviour.ChangeSpeed(1f, -1.0f);
            }
        }
        UpdateInvin();
    }

    /// <summary>
    /// In flag mode the avatar keeps turning toward the last meaningful input direction even after
    /// input stops; otherwise it turns toward the live input direction each frame.
    /// </summary>
    public void UpdateDirection()
    {
        if (mCatchFlag)
        {
            if (mInputController.MoveDirection.magnitude > .1f)
            {
                mTargetDirection = mInputController.MoveDirection;
            }
            TurnAround(mTargetDirection, Time.deltaTime * mTurnSpeed);
        }
        else
        {
            TurnAround(mInputController.MoveDirection, Time.deltaTime * mTurnSpeed);
        }
    }

    /// <summary>
    /// Outside flag mode movement is always allowed; in flag mode it is allowed only once the
    /// facing direction matches mTargetDirection, as tested by MathUtil.Equal on their dot product.
    /// </summary>
    public bool CanAdvancedMove()
    {
        if(!mCatchFlag)
        {
            return true;
        }
        float dot = Vector3.Dot(entityTransform.forward, mTargetDirection.normalized);
        return MathUtil.Equal(dot, 1.0f);
    }

    /// <summary>
    /// Turns first and then moves along the normalized direction, so movement speed does not depend
    /// on input magnitude.
    /// </summary>
    public void UpdateMove(Vector3 direction)
    {
        // 普通移动与移动射击的朝向在换挡时表现不同
        TurnAround(direction, mTurnSpeed * Time.deltaTime);
        Move(direction.normalized);
    }

    /// <summary>
    /// RotateTowards caps the rotation at maxRadiansDelta times mTurnAroundSpeed; with mTurnSpeed
    /// 15 and a 0.02 s frame, the player turns at most 0.3 rad, about 17 degrees, per frame at
    /// multiplier 1.
    /// </summary>
    public override void TurnAround(Vector3 direction, float maxRadiansDelta)
    {
        Vector3 newForward = Vector3.RotateTowards(entityTransform.forward, direction.normalized, maxRadiansDelta * mTurnAroundSpeed, 1f);
        entityTransform.LookAt(entityTransform.position + newForward);
    }

    protected void UpdateCameraEffect()
    {
    }

    /// <summary>
    /// 获取角色的武器碰撞
    /// </summary>
    protected void ExtractWeaponCollider()
    {
        SphereCollider[] sphereCollidersArr = entityTransform.GetComponentsInChildren<SphereCollider>();

        foreach (var sphere in sphereCollidersArr)
        {
            if (sphere.gameObject.layer == PhysicsLayer.PLAYER_WEAPON)
            {
                WeaponCollider = sphere;
                return;
            }
        }

        Debug.LogError("Could not find the fight bounding volume bone on the Player!");
    }

    /// <summary>
    /// 初始化战斗所需要的全局配置
    /// </summary>
    protected void InitFighting()
    {
        mFightConfig = GameWorld.GetInstance().PlayerFightConfig;
        if (mFightConfig)
        {
            mAutoTargetAngle = mFightConfig.GetAutoTargetAngle();
            this.mAutoTargetRange = mFightConfig.GetAutoTargetRadius();
            Hp = MaxHp = mFightConfig.GetHP(Level);
            AttackPower = mFightConfig.GetAttackPower(Level);
            BaseDefensePower = mFightConfig.GetDefensePower(Level);
            this.mTurnSpeed = mFightConfig.TurnSpeed;
            this.BaseCritProbability = mFightConfig.CritProbability;
            IsAutoCombo = mFightConfig.IsAutoCombo;
            // This overrides the config value read on the line above, so IsAutoCombo always ends
            // false after this method.
            IsAutoCombo = false; // 该角色是否可以自动连击
            this.MoveToIdleTime = mFightConfig.MoveToIdleTime;
            
            BaseMoveSpeed = mFightConfig.GetMoveSpeed();
            // The combo turn speed is converted from degrees to radians and stored on GameWorld,
            // where it is shared rather than held per player.
            GameWorld.GetInstance().ComboTurnSpeedRad = mFightConfig.PlayerComboTurnSpeedDeg * 0.01745329f;
            ComboIdleDistance = mFightConfig.ASSISTANT_IDLE_DISTANCE;
            ComboFollowDistance = mFightConfig.ASSISTANT_FOLLOW_DISTANCE;
            ComboIdleDistanceSqr = ComboIdleDistance * ComboIdleDistance;
            ComboFollowDistanceSqr = ComboFollowDistance * ComboFollowDistance;
        }
        else
        {
            Debug.LogWarning("No FightConfig set up for player, default setting used here!");

            mAutoTargetAngle = FightConfig.GetDefaulAutoTargetAngle();
            this.mAutoTargetRange = FightConfig.GetDefaultAutoTargetRadius();
            this.BaseMoveSpeed = 15.0f;
            this.Hp = 200;    // 玩家坦克耐力回复
            this.AttackPower = 25f; // 玩家坦克攻击力
            this.BaseDefensePower = 10f; // 玩家坦克防御力
            this.BaseCritProbability = 0.7f; // 玩家坦克暴击概率
            this.mTurnSpeed = 15.0f; // 玩家坦克转弯速度
        }
    }

    /// <summary>
    /// 在指定的distance范围内，找出所有友方，无论可见性
    /// </summary>
    /// <param name="distance"></param>
    /// <returns></returns>
    public override List<GameUnit> GetFriendsByDistance(float distance)
    {
        mTempGameUnitList.Clear();

        foreach (var unit in GameWorld.GetInstance().GetPlayerList())
        {
            GameUnit friend = unit as GameUnit;
            if (friend.InPlayingState())
            {
                float dist = Vector3.Distance(friend.GetTransform().position, this.GetTransform().position);
                if (dist < distance)
                {
                    mTempGameUnitList.Add(friend);
                }
                else
                {
                }
            }
        }

        return mTempGameUnitList;
    }

    /// <summary>
    /// 角色使用技能
    /// </summary>
    public void TrySkillOrAttack()
    {
        SetState(MELEE_ATTACK_STATE);
    }

    /// <summary>
    /// 角色是否进入检测伤害区间
    /// 0-1代表角色动作的进度，由动画剪辑mModel中读取出来
    /// 战斗系统必须表现为一个状态机的形式
    /// </summary>
    /// <returns></returns>
    public bool IsInAttackCheckRange()
    {
        return ShouldDoCheck(mCurrentMeleeAttackSkill.AttackCheckRange);
    }

    /// <summary>
    /// 角色执行攻击
    /// </summary>
    public void DoMeleeAttack()
    {
        DoAttack(mCurrentMeleeAttackSkill, WeaponCollider);
    }

    /// <summary>
    /// 攻击技能
    /// </summary>
    /// <param name="skillType"></param>
    public override void DoAttack(ESkillType skillType)
    {
        if (skillType == ESkillType.Fart)
        {
            var skill = GetSkill(skillType) as CharacterFartSkill;

            // 新逻辑，不碰到冲击波发射器不会执行攻击
            if (IsAnimTriggered(skill.mSmashTriggerTime))
            {
                skill.Do(this);
            }
            else
            {
                DoAttack(skill, WeaponCollider);
            }
        }
        else if (skillType == ESkillType.Infect)
        {
            var skill = GetSkill(ESkillType.Infect);
            // The infect volume is resized to the skill's collision radius before each check
            // because CrazyRush also resizes the same collider.
            InfectSkillCollider.radius = skill.CollisionRadius;
            DoAttack(skill, InfectSkillCollider);
        }
        else if (skillType == ESkillType.CrazyRush)
        {
            var skill = GetSkill(ESkillType.CrazyRush);
            skill.Do(this);
			InfectSkillCollider.radius = skill.CollisionRadius;
            // During a team combo the rush volume is enlarged by ChainCollisionIncrease, for
            // example a radius of 2 with a factor of 1.5 becomes 3.
            if (this.IsInTeamCombo)
            {
                InfectSkillCollider.radius *= CreatureParameter.GetInstance().ChainCollisionIncrease;
            }
			DoAttack(skill, InfectSkillCollider);
        }
        else if (skillType == ESkillType.Online_CrazyRush)
        {
            var skill = GetSkill(ESkillType.Online_CrazyRush);
            skill.Do(this);
            // Reuses the infect volume at whatever radius the last Infect or CrazyRush left on it.
            DoAttack(skill, InfectSkillCollider);
        }
        else if (skillType == ESkillType.Online_PoisonGas)
        {
            var skill = GetSkill(ESkillType.Online_PoisonGas);
            DoAttack(skill, PoisonGasCollider);
        }
    }

    /// <summary>
    /// 玩家角色攻击
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="collider"></param>
    public void DoAttack(ICharacterSkill skill, Collider collider)
    {
        // 玩家选取一定范围内的目标
        // 遍历该范围内的目标

        if (!IsLocal())
        {
            return;
        }

        if (ShouldDoCheck(skill.AttackCheckRange))
        {
            foreach (var potentialEnemy in GetAllPotentialEnemies())
            {
                // 视情况来修正
                if (potentialEnemy.isCanBeHit && this.CheckHitTimerReady(potentialEnemy))
                {
                    // 此处处理逻辑，包括APC与坦克
                    SphereCollider sphereCollider = collider as SphereCollider;
                    // A sphere is turned into an axis-aligned box whose half-extents equal the
                    // radius, so the test is box against box; a radius-1 sphere at the origin will
                    // intersect a body box that reaches the corner (0.9, 0.9, 0.9), about 1.56
                    // away.
                    if (sphereCollider != null)
                    {
                        // 等比缩放的，不会因为位置而导致影响。
                        GameUnit.mBounds.center = (sphereCollider.transform.localToWorldMatrix.MultiplyPoint(sphereCollider.center));
                        GameUnit.mBounds.extents = new Vector3(sphereCollider.radius, sphereCollider.radius, sphereCollider.radius);
                    }
                    else
                    {
                        // Other collider types are enabled so their bounds are valid and are left
                        // enabled afterwards; GameUnit.mBounds is a shared static reused by every
                        // check.
                        collider.enabled = true;
                        GameUnit.mBounds = collider.bounds;
                    }
                    var bounds = potentialEnemy.GetBodyCollider().bounds;

                    if (bounds.Intersects(GameUnit.mBounds))
                    {
                        UpdateChainTarget(potentialEnemy);
                        ResetCheckHitTimer(potentialEnemy);
                        DamageProperty dp = this.MakeDamageToEnemy(potentialEnemy, skill);
                        // In multiplayer, players and assistants are not damaged locally and a
                        // PlayerHitPlayerRequest is sent instead; bombs get a fixed-force push
                        // that is sent and also applied locally; other unit types receive no OnHit
                        // in this branch.
                        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                        {
                            if (IsLocal())
                            {
                                if (potentialEnemy.GameUnitType == EGameUnitType.PLAYER || potentialEnemy.GameUnitType == EGameUnitType.ASSISTANT)
                                {
                                    PlayerHitPlayerRequest.SendRequest(this, potentialEnemy, dp);
                                }
                                else if (potentialEnemy.GameUnitType == EGameUnitType.BOMB)
                                {
                                    dp.hitForce = GetHitDirection(potentialEnemy, skill) * GameWorld.GetInstance().GetBombParameter().m_FixedForce;
                                    BombOnHitRequest bombRequest = new BombOnHitRequest((byte)potentialEnemy.GetUserID(), dp.hitForce);
                                    GameApp.GetInstance().GetNetworkManager().SendRequest(bombRequest);
                                    potentialEnemy.OnHit(this, dp);
                                }
                            }
                        }
                        else
                        {
                            // Outside multiplayer, damage applies immediately and the camera
                            // shakes unless the skill is the chain skill, because
                            // MakeDamageToEnemy already set the SKILL shake for it.
                            potentialEnemy.OnHit(this, dp);
                            if (this.ChainSkill != null && skill != null && this.ChainSkill == skill)
                            {
                            }
                            else
                            {
                                TopviewCamera.GetInstance().CameraShake = dp.IsFloatingAttack ? EShakeType.FLAOTING : EShakeType.NORMAL;
                            }
                        }

                        // Each enemy is recorded once per attack step; SetFightType clears this
                        // list when the next step starts.
                        if (!mLastHitEnemyList.Contains(potentialEnemy))
                        {
                            mLastHitEnemyList.Add(potentialEnemy);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Extends the base damage with a critical roll and venom, both skipped in flag mode; a
    /// critical roll here replaces whatever IsCritical the base produced.
    /// </summary>
    public override DamageProperty MakeDamageToEnemy(GameUnit target, ICharacterSkill skill)
    {
        DamageProperty dp = base.MakeDamageToEnemy(target, skill);
		if (!IsFlagMode())
		{
        	CalculateRecklessCritProbability(ref dp);
        	CalculateVenom(ref dp);
		}
		if (IsLocal() && skill != null && ChainSkill == skill)
        {
            TopviewCamera.GetInstance().CameraShake = EShakeType.SKILL;
        }

        return dp;
    }

    /// <summary>
    /// Venom applies only when the skill has points and is off cooldown; it attaches the skill's
    /// debuffs and adds the ceiling of Parameter3 times AttackPower, so 0.3 and 25 add 8 damage.
    /// </summary>
    private void CalculateVenom(ref DamageProperty dp)
    {
        var venomSkill = mSkillTree.GetSkill(ESkillType.Venom);

        // 技能CD结束才能触发
        if (venomSkill.PointNum > 0 && venomSkill.IsCoolDown())
        {
            venomSkill.Do(this);
            dp.debuffs = venomSkill.BuffInfo;
            var addDamage = Mathf.Ceil(venomSkill.BuffInfo[0].Parameter3 * AttackPower);
            dp.damage +=  addDamage;
        }
    }

    private void CalculateRecklessCritProbability(ref DamageProperty dp)
    {
        // With CritProbability 0.25, roughly one hit in four is critical; the multiplier comes
        // from the passive skill manager after ActiveAfterCritical, or 1.5 when there is no
        // manager.
        dp.IsCritical = UnityEngine.Random.value <= this.CritProbability;

        if (dp.IsCritical)
        {
            if (this.mPassiveSkillManager != null)
            {
                this.mPassiveSkillManager.ActiveAfterCritical();
                dp.CriticalDamage = mPassiveSkillManager.criticalMultiAttack;
            }
            else
            {
                dp.CriticalDamage = 1.5f;
            }
        }
    }

    // 回复生命
    public override void OnHeal(GameUnit caster, float heal, BuffInfo[] buff = null)
    {
        if (!IsDead())
        {
            VFXManager.GetInstance().DeleteObject(mHealVfxObject);
            if (null == buff)
            {
                mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Preist_Heal", entityTransform, new Vector3(0.0f, 2.0f, 0.0f), this.entityTransform.forward, 2f);
            }
            else
            {
                mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zompriest_superheal", entityTransform, new Vector3(0.0f, 2.0f, 0.0f), this.entityTransform.forward, 2f);
            }
            base.OnHeal(caster, heal, buff);
        }
    }

    /// <summary>
    /// The replicated heal always shows the normal heal effect and does not check IsDead before
    /// passing the values to the base.
    /// </summary>
    public override void ReplicateOnHeal(GameUnit caster, short addedHp, BuffInfo[] buffs, int hp)
    {
        VFXManager.GetInstance().DeleteObject(mHealVfxObject);
        mHealVfxObject = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Preist_Heal", entityTransform, new Vector3(0.0f, 2.0f, 0.0f), this.entityTransform.forward, 2f);
        base.ReplicateOnHeal(caster, addedHp, buffs, hp);
    }

    /// <summary>
    /// Clearing mChangeShaderActive schedules the hit flash for the next Update, and body-odour
    /// reflection is attempted after the base handles the damage.
    /// </summary>
    public override void OnHit(GameUnit unit, DamageProperty dp)
    {
        base.OnHit(unit, dp);
        mChangeShaderActive = false;

        this.ApplyBodyOdourDamange(unit, dp);
    }

    
    /// <summary>
    /// Only creature skills and boss normal attacks put the player into the hit state, and never
    /// while it is already in that state.
    /// </summary>
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        if (CanStateChange(BE_HIT_STATE) && dp.CanCauseHitState)
        {
            if (dp.IsCreatureSkill() || dp.IsBossNormalAttack())
            {
                return true;
            }
        }
        return false;
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        return CanStateChange(FLOATING_STATE);
    }

    public override bool CanChangeToStunState(DamageProperty dp)
    {
        if (CanStateChange(STUN_STATE))
        {
            return true;
        }
        return false;
    }

    public override bool CanContinueToFloatingState(DamageProperty dp)
    {
        return (mPlayerState == FLOATING_STATE && base.CanContinueToFloatingState(dp));
    }
    public override void StartBeHit()
    {
        SetState(BE_HIT_STATE);
    }

    public override void StartBeFloatingHit()
    {
        SetState(FLOATING_STATE);
    }

    public virtual void StartGetDown()
    {
        SetState(GET_DOWN_STATE);
    }

    public virtual void StartLying()
    {
        SetState(LYING_STATE);
    }

    public virtual void StartGetUp()
    {
        SetState(GET_UP_STATE);

    }

	public override void StartIdle()
	{
		SetState(PLAYER_IDLE);
	}

	/// <summary>
	/// When skillAgain is set, the chain skill state restarts once with a double-hit tip and the
	/// flag is cleared; otherwise the player returns to idle.
	/// </summary>
	public override void OnSkillStateFinish(GameUnitState state)
	{
		if (skillAgain)
		{
			SetState(mChainSkill.mPlayerState);
			skillAgain = false;
            AddCriticalOrPassive(0, "HUDTIP_DOUBLEHIT");
		}
		else
		{
			StartIdle();
		}
	}
	/// <summary>
	/// Forces idle and full HP without any state check and restarts input, which ReSpawnAtPoint
	/// relies on.
	/// </summary>
	public void Restart()
	{
		SetState(PLAYER_IDLE);
		Hp = MaxHp;
		mInputController.Begin();
    }

	/// <summary>
	/// Disabling physics moves the object onto the JUST_FLOOR layer instead of disabling its
	/// collider.
	/// </summary>
	public override void SetPhysicsEnable(bool enable)
	{
		if (enable)
		{
			entityObject.layer = PhysicsLayer.PLAYER;
		}
		else
		{
			entityObject.layer = PhysicsLayer.JUST_FLOOR;
		}
	}


    /// <summary>
    /// 玩家施放连击技能
    /// </summary>
    public override void CastSkill(EActState actState = EActState.NONE)
    {
        if (mChainSkill != null)
        {
            SetState(mChainSkill.mPlayerState);
        }
    }

    /// <summary>
    /// Unlike StartSkill, this path does not reset the cooldown; it plays the ready effect and
    /// sound, switches state and fires the after-skill passives.
    /// </summary>
    public void OnCastSkill()
    {
        if (ChainSkill.IsCoolDown())
        {
            if (CanStateChange(mChainSkill.mPlayerState))
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", GetTransform(), Vector3.zero, GetTransform().forward, 3.0f);
                PlaySound(ESoundName.sound_preskill);
                SetState(mChainSkill.mPlayerState);
                mPassiveSkillManager.ActiveAfterSkill(ESkillType.TeamDoubleHitsSkill);
                this.ActiveAfterSkill();
            }
        }
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // Plays a blunt hit sound on the target for these five skill types only.
        if (skillType == ESkillType.PlayerNormalAttack || skillType == ESkillType.Infect ||
            skillType == ESkillType.Spray || skillType == ESkillType.Fart || skillType == ESkillType.CrazyRush)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
    }

    /// <summary>
    /// 是否有伙伴处于助攻状态
    /// </summary>
    /// <returns></returns>
    public bool IsAssistInHelpAttack()
    {
        if ((mAssists[0] != null && mAssists[0].IsHelpAttackState())
          || (mAssists[1] != null && mAssists[1].IsHelpAttackState()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否有伙伴处于助攻状态
    /// </summary>
    /// <returns></returns>
    public bool IsAnyInHelpAttack()
    {
        return (this.mActState == EActState.HELP_ATTACK || IsAssistInHelpAttack());
    }

    /// <summary>
    /// 是否处于连击状态
    /// </summary>
    /// <returns></returns>
    public bool IsInComboLoop()
    {
        return (this.mActState == EActState.HELP_ATTACK);
    }

    /// <summary>
    /// 玩家角色判定准则，需要基于动画状态，
    /// 因为玩家角色是一分为二的，必须有一个完整的争端来支持无误判定
    /// </summary>
    /// <returns></returns>
    public override bool IsDead()
    {
        return (mPlayerState == DEAD_STATE);
    }

    /// <summary>
    /// 特定状态可以修改该角色的动作
    /// </summary>
    /// <param name="dest"></param>
    /// <returns></returns>
    public bool CanStateChange(PlayerState dest)
    {
        // Offline skill entry states may interrupt idle, move and any melee step, including the
        // pre-attack and the three advanced attacks.
        if (dest == PLAYER_CRAZY_RUSH_STATE01 || dest == PLAYER_SPRAY_STATE01 || dest == PLAYER_FART_STATE || dest == PLAYER_INFECT_WITHOUT_CAPTURE)
        {
            return (mPlayerState == PLAYER_IDLE ||
                mPlayerState == MOVE_STATE ||
                mPlayerState == MELEE_ATTACK_STATE ||
                mPlayerState == MELEE_ATTACK_STATE_02 ||
                mPlayerState == MELEE_ATTACK_STATE_03 ||
                mPlayerState == MELEE_ATTACK_STATE_04 ||
                mPlayerState == PRE_MELEE_ATTACK_STATE_04 ||
                mPlayerState == MELEE_ATTACK_STATE_INSPIRE ||
                mPlayerState == MELEE_ATTACK_STATE_AllATTACK ||
                mPlayerState == MELEE_ATTACK_STATE_BERSERKER);

        }
        else if (dest == PLAYER_INFECT_STATE || dest == ONLINE_CRAZY_RUSH || dest == ONLINE_POISON_GAS_STATE || dest == ONLINE_PRE_SHOT_STATE)
        {
            return (mPlayerState == PLAYER_IDLE ||
                mPlayerState == MOVE_STATE ||
                mPlayerState == MELEE_ATTACK_STATE );
        }
        else if (dest == BE_HIT_STATE)
        {
            return mPlayerState != BE_HIT_STATE;
        }
        else if (dest == FLOATING_STATE)
        {
            return true;
        }
        else if (dest == STUN_STATE)
        {
            return (mPlayerState == PLAYER_IDLE ||
                mPlayerState == MOVE_STATE ||
                mPlayerState == MELEE_ATTACK_STATE ||
                mPlayerState == MELEE_ATTACK_STATE_02 ||
                mPlayerState == MELEE_ATTACK_STATE_03 ||
                mPlayerState == MELEE_ATTACK_STATE_04 ||
                mPlayerState == PRE_MELEE_ATTACK_STATE_04) &&
                mPlayerState != STUN_STATE;
        }
        return false;
    }

    /// <summary>
    /// The hp argument is ignored; each call adds exactly 1 to the chain value.
    /// </summary>
    protected override void IncreaseChainValue(float hp)
    {
        ChainManager.GetInstance().IncreaseValue(1f);
    }

    /// <summary>
    /// Requires the NORMAL act state and a legal transition into the chain skill's entry state.
    /// </summary>
    public override bool CanPlayChainSkill()
    {
        return mActState == EActState.NORMAL && CanStateChange(mChainSkill.mPlayerState);
    }

    /// <summary>
    /// Only in the CHAIN act state, keeps whichever hit unit is closest by squared distance; a
    /// current target at 5 units (25) is replaced by a new one at 3 units (9).
    /// </summary>
    public void UpdateChainTarget(GameUnit target)
    {
        if (mActState == EActState.CHAIN)
        {
            if (mChainTarget != null)
            {
                float prevDist = Vector3.SqrMagnitude(this.GetPosition() - mChainTarget.GetPosition());
                float dist = Vector3.SqrMagnitude(this.GetPosition() - target.GetPosition());
                if (dist < prevDist)
                {
                    mChainTarget = target;
                    prevDist = dist;
                }
            }
            else
            {
                mChainTarget = target;
            }
        }
    }

    /// <summary>
    /// 主要用来记下输入的时间
    /// </summary>
    public float LastTimeRecvInput
    {
        get;
        set;
    }

    public float ChangeDirectionTime
    {
        get;
        set;
    }

    /// <summary>
    /// 角色是否可以进入这个动作段
    /// </summary>
    /// <param name="animPercent"></param>
    /// <returns></returns>
    public bool CanRecvInput(float animPercent)
    {
        return animPercent >= mCurrentMeleeAttackSkill.InputCheckRange.x && animPercent <= mCurrentMeleeAttackSkill.InputCheckRange.y;
    }

    /// <summary>
    /// Once progress reaches the skill's ComboStartTime, the attack may be cancelled into the next
    /// one.
    /// </summary>
    public bool CanCancelContinueAttack(float animPercent)
    {
        return animPercent >= mCurrentMeleeAttackSkill.ComboStartTime;
    }



    public int MaxGunCombo
    {
        get
        {
            return GetFightConfig().GunSetting.MaxGunCombo;
        }
    }

    /// <summary>
    /// 玩家是否已经发射了，为的是判定是否要有发射后动作
    /// </summary>
    public bool HasFired
    {
        get;
        set;
    }

    /// <summary>
    /// 开火
    /// </summary>
    /// <returns></returns>
    public bool InputFire()
    {
        if (mInputController != null)
        {
            return mInputController.inputInfo.fire;
        }
        return false;
    }

	/// <summary>
	/// 设置目前的攻击设置内容
	/// </summary>
	/// <param name="fightType"></param>
    public void SetFightType(EFightType fightType, bool isHuge = false)
    {
		int intData = (int)fightType;
        mCurrentMeleeAttackSkill = isHuge ? mCFNormalAttackSkill : mMeleeAttackSkills[intData];
        float additionCheckInterval = GetAdditionCheckInterval();
        // TimerInterval gets the skill's raw interval, while existing per-target timers also get
        // the flag-mode addition; a 0.3 interval with a 0.2 addition gives those timers 0.5.
        TimerInterval = mCurrentMeleeAttackSkill.HitInterval;
        foreach (var timer in mCheckHitTimers.Values)
        {
            timer.SetInterval(mCurrentMeleeAttackSkill.HitInterval + additionCheckInterval, true);
        }
        WeaponCollider.radius = mCurrentMeleeAttackSkill.CollisionRadius;
        // The team-combo enlargement applies only when this player is not the flag holder recorded
        // by the Lobby.
        if (Lobby.GetInstance().FlagPlayerID != this.GetUserID() && IsInTeamCombo)
        {
            WeaponCollider.radius *= CreatureParameter.GetInstance().ChainCollisionIncrease;
        }
        // Clearing the list lets the new combo step hit enemies that the previous step already
        // hit.
        mLastHitEnemyList.Clear();
    }

    /// <summary>
    /// 是否连击状态
    /// </summary>
    public bool IsCombo
    {
        get;
        set;
    }

    public int InCombo
    {
        get;
        set;
    }

    public bool ContinueSpearAttack03
    {
        get;
        set;
    }

    public bool ContinueSpearAttack02
    {
        get;
        set;
    }

    // 战斗的接口


    /// <summary>
    /// 如果动画达到一个阶段
    /// 则开始自动转向
    /// </summary>
    /// <param name="animPercent"></param>
    public void DoAutoTurn(float animPercent)
    {
        if (animPercent <= mCurrentMeleeAttackSkill.EndAutoTargetPoint)
        {
            if (this.mHelpAttackTarget != null)
            {
                AutoTurn(mCurrentMeleeAttackSkill.AutoTargetSpeed, mHelpAttackTarget);
            }
        }
    }

    /// <summary>
    /// 在2秒内慢慢转向，获取决于状态来运行
    /// </summary>
    /// <param name="degreesPerSecond">Degrees per second.</param>
    public void AutoTurn(float degreesPerSecond, GameUnit target)
    {
        Vector3 targetDirection = Vector3.zero;
        bool lookTarget = false;
        if (target != null && target.InPlayingState())
        {
            // 击飞状态，看被找到的敌人
            Vector3 diff = (target.GetPosition() - GetPosition());
            diff.y = 0.0f;
            targetDirection = Vector3.Normalize(diff);
            if (diff.magnitude > this.mFightConfig.DashStopDistance)
            {
                this.SimpleMove(targetDirection * this.mFightConfig.DashSpeed);
            }
            lookTarget = true;
        }
        else if (mInputController.MoveDirection.magnitude > .1f)
        {
            // 否则看键盘输入
            targetDirection = mInputController.MoveDirection;
            lookTarget = true;
        }

        if (lookTarget)
        {
            // 不改变Y轴的超量，只徘徊在XZ平面
            TurnAround(targetDirection, Mathf.PI / 180.0f * degreesPerSecond * Time.deltaTime);
        }

    }

    /// <summary>
    /// Distance is measured in 3D and both limits are inclusive; a cos of 0.5 accepts targets up to
    /// 60 degrees from direction.
    /// </summary>
    public bool IsInRange(GameUnit target, Vector3 direction, float radius, float cos)
    {
        Vector3 check = target.GetPosition() - entityTransform.position;
        float dist = Vector3.Magnitude(check);
        float dot = Vector3.Dot(direction.normalized, check.normalized);
        if (dot >= cos && dist <= radius)
        {
            return true;
        }
        return false;
    }
	/// <summary>
	/// With useTargetPoint false, it searches enemies within mAutoTargetRange and picks the nearest
	/// one inside the cone, storing it in mTarget; if none qualifies the player does not turn. The
	/// debug lines show the cone only in the editor.
	/// </summary>
	public void AutoTurn(float degreesPerSecond, Vector3 targetPoint, bool useTargetPoint)
	{
		Transform trans = this.GetTransform();
		// Get the Transform of the player
		Vector3 pos = trans.position;

		// Get the half angle of the player's cone volume
		Quaternion leftQuat = Quaternion.AngleAxis(mAutoTargetAngle * 0.5f, Vector3.up);
		Quaternion rightQuat = Quaternion.AngleAxis(mAutoTargetAngle * -0.5f, Vector3.up);
		Vector3 leftVector = leftQuat * trans.forward;
		Vector3 rightVector = rightQuat * trans.forward;
		// Draw the left, forward, and right vectors
		Vector3 yDeviation = Vector3.up * 3f;
		Debug.DrawLine((pos + yDeviation), pos + trans.forward * 10f + yDeviation, Color.red);
		Debug.DrawLine((pos + yDeviation), pos + leftVector * 10f + yDeviation, Color.red);
		Debug.DrawLine((pos + yDeviation), pos + rightVector * 10f + yDeviation, Color.red);
		if (!useTargetPoint)
		{
			// Get all the targets in Battleground
			List<GameUnit> enemyList = GetPotentialEnemiesByDistance(mAutoTargetRange);
			if (enemyList.Count > 0)
			{
				float Cos = GetAutoTargetAngleDot ();
				// 9999 acts as an unbounded starting distance; because the comparison is
				// less-or-equal, the later of two equally distant enemies wins.
				float minDist = 9999f;
				foreach (var enemy in enemyList)
				{
					// Calculate the distance and angle between the enemy and the vector towards the right
					Vector3 enemyVector = enemy.GetTransform().position - pos;
					float dist = Vector3.Magnitude(enemyVector);
					// enemyVector is normalised, so this dot is the cosine of the angle to the
					// enemy and is compared against the cone's cosine.
					float dot = Vector3.Dot(trans.forward, enemyVector.normalized);
					// Only check for angle less than the angle between the left and the right vectors
					if (dot >= Cos && dist <= minDist)
					{
						mTarget = enemy;
						targetPoint = enemy.GetTransform().position;
						minDist = dist;
						useTargetPoint = true;
					}
				}
			}
		}
		// When there is no Enemy, the Player doesn't have to turn around.
		if (useTargetPoint)
		{
			// Change the direction
			Vector3 diff = targetPoint - pos;
			diff.y = 0.0f;
			Vector3 targetDirection = Vector3.Normalize(diff);
			TurnAround(targetDirection, Mathf.PI / 180.0f * degreesPerSecond * Time.deltaTime);
		}
	}

    /// <summary>
    /// The player never supplies a target through this override.
    /// </summary>
    public override GameUnit GetTarget(bool force = false)
    {
        return null;
    }

    /// <summary>
    /// The direction comes from input while moving, otherwise from the facing of the current combo
    /// unit during a combo loop or of the player outside one. Archer assistants aim ahead of
    /// themselves, others ahead of the combo unit or the player; with an offset of 3 and direction
    /// (0,0,1) the point is 3 units along z. The slot at index must hold an assistant.
    /// </summary>
    public Vector3 FindHelpAttackTargetPosition(int index)
    {
        Vector3 direction = Vector3.zero;
        if (IsInComboLoop())
        {
			if (mInputController.IsMoving())
			{
				direction = mInputController.MoveDirection;
			}
			else
			{
                direction = GameUnit.CurrentComboGameUnit.GetTransform().forward;
			}
            if (this.mAssists[index].CreatureType == ECreatureType.ARCHER_ZOMBIE)
            {
                return this.mAssists[index].GetPosition() + direction.normalized * this.mHelpAttackTargetPositionLength;
            }
            else
            {
                return GameUnit.CurrentComboGameUnit.GetPosition() + direction.normalized * this.mHelpAttackTargetPositionLength;
            }
        }
        else
        {
            if (mInputController.IsMoving())
            {
                direction = mInputController.MoveDirection;
            }
            else
            {
                direction = this.entityTransform.forward;
            }
            if (this.mAssists[index].CreatureType == ECreatureType.ARCHER_ZOMBIE)
            {
                return this.mAssists[index].GetPosition() + direction.normalized * this.mHelpAttackTargetPositionLength;
            }
            else
            {
                return this.GetPosition() + direction.normalized * this.mHelpAttackTargetPositionLength;
            }
        }
    }

    /// <summary>
    /// Searches from the current combo unit during a combo loop and from the player otherwise,
    /// using the assist radius and cone.
    /// </summary>
    public GameUnit FindHelpAttackTarget(int index)
    {
        if (IsInComboLoop())
        {
            Vector3 direction;
			if (mInputController.IsMoving())
			{
		   		direction = mInputController.MoveDirection;
			}
			else
			{
				direction = GameUnit.CurrentComboGameUnit.GetTransform().forward;
			}
            return GameUnit.CurrentComboGameUnit.FindTarget(direction, mAssistFindTargetRadius, mAssistFindTargetCos);
		}
		else
		{
            Vector3 direction;
            if (mInputController.IsMoving())
            {
   		        direction = mInputController.MoveDirection;
            }
            else
            {
                direction = this.entityTransform.forward;
            }
            return this.FindTarget(direction, mAssistFindTargetRadius, mAssistFindTargetCos);
        }
	}

	/// <summary>
	/// sqrMagnitude above 0.01 means input magnitude above 0.1; the result, which may be null, is
	/// written to both mHelpAttackTarget and Target.
	/// </summary>
	public GameUnit FindHelpAttackTarget()
	{
        Vector3 direction;
        if(mInputController.MoveDirection.sqrMagnitude > 0.01f)
        {
            direction = mInputController.MoveDirection;
        }
        else
        {
            direction = this.entityTransform.forward;
        }

        return this.mHelpAttackTarget = this.Target = this.FindTarget(direction, mAutoTargetRange, mPlayerFindTargetCos);
	}

    public GameUnit FindTarget(float range, float cos)
    {
        Vector3 direction;
        if (mInputController.MoveDirection.sqrMagnitude > 0.01f)
        {
            direction = mInputController.MoveDirection;
        }
        else
        {
            direction = this.entityTransform.forward;
        }
        return this.FindTarget(direction, range, cos);
    }

    /// <summary>
    /// Recomputed from mAutoTargetAngle on every call; an angle of 90 gives cos(45°) ≈ 0.707.
    /// </summary>
    protected float GetAutoTargetAngleDot()
    {
        return Mathf.Cos(0.01745329f * mAutoTargetAngle * 0.5f);
    }

    /// <summary>
    /// Reads the animator float parameter and logs it on every call.
    /// </summary>
    public float GetSpearMove()
    {
        float spearMove = mAnimator.GetFloat("SpearMove");
        Debug.Log(spearMove);
        return spearMove;
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public override void StartDead()
    {
        BecomeDangerous(false);
        SetState(DEAD_STATE);
    }

    /// <summary>
    /// 晕眩
    /// </summary>
    public override void StartStun()
    {
        SetState(STUN_STATE);
    }

    /// <summary>
    /// Flag-mode avatars get the stun effect higher and three times larger; OnPickVenus also uses
    /// this position.
    /// </summary>
    public Vector3 GetStunVFXPos()
    {
        return this.mCatchFlag ? new Vector3(0.0f, 9.57f, 0.0f) : new Vector3(0.0f, 3.5f, 0.0f);
    }

    public Vector3 GetStunVFXScale()
    {
        return this.mCatchFlag ? new Vector3(3f, 3f, 3f) : new Vector3(1f, 1f, 1f);
    }

    public Vector3 GetVFXScale()
    {
        return this.mCatchFlag ? new Vector3(4f, 4f, 4f) : new Vector3(1f, 1f, 1f);
    }


    #region Online Skills

    /// <summary>
    /// Calling this twice logs an error but still builds a new SkillTree, replacing the old one.
    /// </summary>
    protected void InitSkill()
    {
        if (this.mSkillTree != null)
        {
            Debug.LogError("InitSkill Again!");
        }
        this.mSkillTree = new SkillTree(this);
        // Infect is the default chain skill and enters the infect-without-capture state;
        // SetChainSkill can replace it later.
        this.mChainSkill = this.mSkillTree.GetSkill(ESkillType.Infect);
        this.mChainSkill.mPlayerState = PLAYER_INFECT_WITHOUT_CAPTURE;
        this.mInfectSkill = this.mSkillTree.GetSkill(ESkillType.Infect) as CharacterInfectSkill;

        // Without a config, the online skills are never added to mSkillList and no melee skill is
        // initialized.
        if (this.mFightConfig != null)
        {
            this.mSkillTree.Init(this.mFightConfig);
            this.mSkillList[ESkillType.Online_CrazyRush] = new OnlineCharacterCrazyRushSkill();
            this.mSkillList[ESkillType.Online_PoisonGas] = new OnlinePoisonGasSkill();
            this.mSkillList[ESkillType.Online_CurvedShot] = new OnlineCurvedShotSkill();

            foreach (var skill in mSkillList.Values)
            {
                if(skill != null)
                {
                    skill.SetOwner(this);
                }
            }

            foreach (var meleeSkill in mMeleeAttackSkills)
            {
                if(null != meleeSkill)
                {
                    meleeSkill.SetOwner(this);
                }
            }

            mCFNormalAttackSkill.SetOwner(this);
            // Index i is initialized from the fight type that SetFightType maps to i, keeping the
            // array aligned with the enum.
            this.mMeleeAttackSkills[0].Init(mFightConfig.GetByType(EFightType.EATTACK_ONE));
            this.mMeleeAttackSkills[1].Init(mFightConfig.GetByType(EFightType.EATTACK_TWO));
            this.mMeleeAttackSkills[2].Init(mFightConfig.GetByType(EFightType.EATTACK_THREE));
            this.mMeleeAttackSkills[3].Init(mFightConfig.GetByType(EFightType.EATTACK_FOUR));
            this.mMeleeAttackSkills[4].Init(mFightConfig.GetByType(EFightType.EATTACK_INSPIRE));
            this.mMeleeAttackSkills[5].Init(mFightConfig.GetByType(EFightType.EATTACK_ALLATTACK));
            this.mMeleeAttackSkills[6].Init(mFightConfig.GetByType(EFightType.EATTACK_BERSERKER));
            this.mCFNormalAttackSkill.Init(mFightConfig.GetByType(EFightType.EATTACK_Huge_ONE));
            mSkillList[ESkillType.CF_NormalAttack] = mCFNormalAttackSkill;
            this.mSkillList[ESkillType.Infect] = this.mSkillTree.GetSkill(ESkillType.Infect);
            // 给技能绑定Player状态，方便统一技能入口
            this.mSkillList[ESkillType.Infect].mPlayerState = PLAYER_INFECT_WITHOUT_CAPTURE;
            this.mSkillList[ESkillType.Fart] = this.mSkillTree.GetSkill(ESkillType.Fart);
            this.mSkillList[ESkillType.Fart].mPlayerState = PLAYER_FART_STATE;
            this.mSkillList[ESkillType.Spray] = this.mSkillTree.GetSkill(ESkillType.Spray);
            this.mSkillList[ESkillType.Spray].mPlayerState = PLAYER_SPRAY_STATE01;
            this.mSkillList[ESkillType.CrazyRush] = this.mSkillTree.GetSkill(ESkillType.CrazyRush);
            this.mSkillList[ESkillType.CrazyRush].mPlayerState = PLAYER_CRAZY_RUSH_STATE01;

            this.mSkillList[ESkillType.Online_CrazyRush].Init(mFightConfig.GetSkillByType(ESkillType.Online_CrazyRush));
            this.mSkillList[ESkillType.Online_CrazyRush].mPlayerState = ONLINE_CRAZY_RUSH;
            this.mSkillList[ESkillType.Online_PoisonGas].Init(mFightConfig.GetSkillByType(ESkillType.Online_PoisonGas));
            this.mSkillList[ESkillType.Online_PoisonGas].mPlayerState = ONLINE_POISON_GAS_STATE;
            this.mSkillList[ESkillType.Online_CurvedShot].Init(mFightConfig.GetSkillByType(ESkillType.Online_CurvedShot));
            this.mSkillList[ESkillType.Online_CurvedShot].mPlayerState = ONLINE_PRE_SHOT_STATE;
        }
    }

    /// <summary>
    /// Both the transition and the cooldown must allow the skill; the cooldown is reset before the
    /// state switch, and the return value reports whether it started.
    /// </summary>
    public bool StartSkill()
    {
        if (this.CanStateChange(mChainSkill.mPlayerState) && this.mChainSkill.IsCoolDown())
        {
            this.mChainSkill.ResetCoolDown();
            this.SetState(mChainSkill.mPlayerState);
            return true;
        }
        return false;
    }

    public virtual void EndSkill()
    {
    }

    public void RestoreHpWithBloodThirsty()
    {
        var bloodThirstySkill = this.mSkillTree.GetSkill(ESkillType.BloodThirsty);
        bloodThirstySkill.Do(this);
    }
    #endregion

    // Equip
    protected void InitEquip()
    {
        foreach (EqType type in mEquipments.mAccessory)
        {
            EqProperty equipment = EqProperty.sGetEquipProperty(type, 1, 0);
            if (equipment.GetParam(Property.mIntervalTime) != 0)
            {
                mChainIntervalTime = equipment.GetParam(Property.mIntervalTime);
            }
        }
    }

    /// <summary>
    /// Experience is truncated to an int when saved.
    /// </summary>
    public void Write(ref SerializedPlayer serializedPlayer)
    {
        serializedPlayer.mLevel = Level;
        serializedPlayer.mExperience = (int)Experience;
        mSkillTree.Write(ref serializedPlayer);
        serializedPlayer.mScore = Score;
        serializedPlayer.mWin = Win;
        serializedPlayer.mLose = Lose;
        serializedPlayer.mOffline = Offline;
    }

    /// <summary>
    /// Restores progress from the save, then sets the fifth combo step: model types 0, 1 and 2 map
    /// to the Inspire, AllAttack and Berserker attacks, -1 leaves the step empty so the chain ends
    /// after Attack04, and any other value logs an error and also leaves it empty while IsAdvance
    /// is still set.
    /// </summary>
    public void Read(SerializedPlayer serializedPlayer)
    {
        mSerializedRole = serializedPlayer;
        Level = serializedPlayer.mLevel;
        Experience = serializedPlayer.mExperience;
        mEquipments.DeepCopy(serializedPlayer.mEquipments);
        mSkillTree.Read(serializedPlayer);
        mFinalSkill = this.mSkillTree.GetFinalSkill();
        int modelType = this.mSkillTree.GetFinalSkillModelType();
        if (modelType != (int)(-1))
        {
            IsAdvance = true;
            PlayerState state = null;
            switch (modelType)
            {
                case 0:
                    state = MELEE_ATTACK_STATE_INSPIRE;
                    break;
                case 1:
                    state = MELEE_ATTACK_STATE_AllATTACK;
                    break;
                case 2:
                    state = MELEE_ATTACK_STATE_BERSERKER;
                    break;
                default:
                    Debug.LogError("wrong.");
                    break;
            }
            this.mMeleeAttackStates[4] = state;
        }
        else
        {
            this.mMeleeAttackStates[4] = null;
        }

        // The hat is changed only when a scene object already exists.
        if (entityObject != null)
        {
            GameWorld.ChangeHat(entityObject, mEquipments.GetHatType());
        }

        Score = serializedPlayer.mScore;
        Win = serializedPlayer.mWin;
        Lose = serializedPlayer.mLose;
        Offline = serializedPlayer.mOffline;
    }

    /// <summary>
    /// With the EXP drug buff active, an extra exper times BUFF_INCREASE_RATIO is added before the
    /// equipment-adjusted amount, and the total is capped at MaxExp; with a ratio of 0.5, 100
    /// experience and equipment returning 110, the gain is 160.
    /// </summary>
    public override void AddExperience(float exper)
    {
        if (GameWorld.GetInstance().IsHaveBuff(EBuffDrugType.EXP))
        {
            Experience += exper * CreatureParameter.BUFF_INCREASE_RATIO;   //Buff has been activated!
        }
        Experience += mEquipments.EquipmentedExperience(exper);
        if (Experience > MaxExp)
        {
            Experience = MaxExp;
        }
    }

    /// <summary>
    /// Consumes one HP bottle and restores the team by the loot rate's heal amount through the
    /// callback; the sound plays whether or not a bottle was consumed.
    /// </summary>
    public void useHealthBottle()
    {
        mMedicinal.MedicineConsume(MedicinalType.BOTTLE_HP, 1,
            p => GameWorld.GetInstance().TeamRestore((float)p),
            CreatureParameter.GetInstance().LootRate.HealthBottleHpAmount);
        PlaySound(ESoundName.sound_use_bottle);
    }

    /// <summary>
    /// Runs only when the LocalPlayer singleton reports a dead assistant; an achievement point is
    /// added per dead slot when at least one revive bottle is owned, then a bottle is consumed with
    /// TeamRevive as the callback.
    /// </summary>
    public void useReviveBottle()
    {
        if (LocalPlayer.GetInstance().NeedReviveAssistants())
        {
            if (Economic.GetInstance().GetMedicineNum(MedicinalType.BOTTLE_LIFE) >= 1)
            {
                for (int index = 0; index < PositionSlotNum; index++)
                {
                    if (mPositionSlots[index] == EAssistantSlotState.IN_DEAD)
                    {
                        Achievement.GetInstance().AddAchievementScore(EAchievermentType.UNDEAD, true);
                    }
                }
            }
            mMedicinal.MedicineConsume(MedicinalType.BOTTLE_LIFE, 1,
                new MedicineInGame.MedicineDelegate(GameWorld.GetInstance().TeamRevive), false);
            PlaySound(ESoundName.sound_use_bottle);
        }
    }

    /// <summary>
    /// Each level gained by the base upgrade becomes one skill point, and the global state is
    /// flagged to recheck skills.
    /// </summary>
    public override void Upgrade()
    {
        int oldLevel = Level;
        base.Upgrade();
        int levelUp = Level - oldLevel;
        if (levelUp > 0)
        {
            mSkillTree.IncreasePoint(levelUp);
            GameApp.GetInstance().GetGlobalState().NeedCheckSkill = true;
        }
    }

    /// <summary>
    /// Dead assistants are destroyed and their slots freed, while living ones keep their slots.
    /// </summary>
    public override void Deactivate()
    {
        base.Deactivate();
        mMedicinal.Deactivate();
        MatchVenusNum = 0;
        RoundVenusNum = 0;
        if (mInputController != null)
        {
            mInputController.End();
        }
        for (int index = 0; index < PositionSlotNum; ++index)
        {
            if (mPositionSlots[index] == EAssistantSlotState.IN_DEAD && mAssists[index] != null)
            {
                mPositionSlots[index] = EAssistantSlotState.NONE;
                mAssists[index].Destory();
            }
        }
    }

    /// <summary>
    /// When the attacker exists and body odour is learned and off cooldown, a share of the incoming
    /// damage is reflected with no force and no critical; damage 40 with ratio 0.25 reflects 10.
    /// The skill's Do still runs when the attacker cannot be hit.
    /// </summary>
    public void ApplyBodyOdourDamange(GameUnit unit, DamageProperty dp)
    {
        if (unit != null)
        {
            var bodyOdourSkill = mSkillTree.GetSkill(ESkillType.BodyOdour);

            // 技能CD结束才能触发
            if (bodyOdourSkill.PointNum > 0 && bodyOdourSkill.IsCoolDown())
            {
                bodyOdourSkill.Do(this);

                // 按比例触发反伤
                DamageProperty reflectDps = DamageProperty.ShareProperty();
                float reflectRatio = bodyOdourSkill.BuffInfo[0].Parameter1;
                reflectDps.skillType = ESkillType.ReflectDamage;
                reflectDps.damage = dp.damage * reflectRatio;
                reflectDps.hitForce = Vector3.zero;
                reflectDps.entityTransform = unit.GetTransform();
                reflectDps.IsCritical = false;

                if (unit.InPlayingState() && unit.isCanBeHit)
                {
                    unit.OnGeneralHit(this, reflectDps);
                }
            }
        }
    }

    // 多人游戏相关操作
    public void SetUserID(int userID)
    {
        this.userID = userID;
    }

    public override int GetUserID()
    {
        return userID;
    }

    /// <summary>
    /// The player itself is assistant id 0, matching GetUnit and GetAssistantIndex.
    /// </summary>
    public override byte GetAssistantID()
    {
        return 0;   
    }

    public void SetSeatID(byte seatID)
    {
        this.seatID = seatID;
    }

    public byte GetSeatID()
    {
        return seatID;
    }

    public bool CanTeleport()
    {
        return InPlayingState();
    }

    /// <summary>
    /// Does nothing when the seat has no spawn point; otherwise it teleports and re-enables the
    /// collider and controller.
    /// </summary>
    public void DropAtSpawnPosition()
    {
        GameObject spawnPoint = GameWorld.GetInstance().GetPlayerSpawnPoint(seatID);
        if (null != spawnPoint)
        {
            GetTransform().position = spawnPoint.transform.position;
            GetTransform().rotation = spawnPoint.transform.rotation;
            GetCollider().enabled = true;
            GetCharacterController().enabled = true;
        }
    }

    /// <summary>
    /// 在指定重生点重生
    /// </summary>
    public virtual void ReSpawnAtPoint(int pointIndex)
    {
        SetCatchFlag(false, 4);

		foreach (var unit in GetAllUnits())
		{
			if(unit != null)
			{
            	unit.IsInTeamCombo = false;
			}
		}
        
        if (mAdditiveColorVary != null)
        {
            mAdditiveColorVary.Reset();
        }
        GameObject spawnPoint = GameWorld.GetInstance().GetPlayerSpawnPoint(pointIndex);
        if (null != spawnPoint)
        {
            GetTransform().position = spawnPoint.transform.position;
            GetTransform().rotation = spawnPoint.transform.rotation;
            Show();
            Restart();
            foreach (var assistant in this.mAssists)
            {
                if (assistant != null)
                {
                    assistant.ReSpawnAtPoint();
                }
            }
        }
        isDeadLying = false;
        this.ApplyPassiveSkill();
        this.ChainSkill.FinishCoolDown();
        this.ReAttachHalo();
    }

    /// <summary>
    /// Finds the spawn point by name from the seat id instead of asking GameWorld.
    /// </summary>
    public void DropAtSpawnPositionVS()
    {
        GameObject spawnPoint = GameObject.Find(ObjectNamePrefix.PLAYER_SPAWN_POINT_FULL_PATH + seatID.ToString());
        GetTransform().position = spawnPoint.transform.position;
        GetTransform().rotation = spawnPoint.transform.rotation;
    }

    public bool IsRemote()
    {
        return !IsLocal();
    }

    /// <summary>
    /// Records the switch time as the last time input was received.
    /// </summary>
    public void StartMove()
    {
        SetState(MOVE_STATE);
        LastTimeRecvInput = Time.time; // 获取最后一个教训数据的时间
    }

    public InputController InputController
    {
        get { return this.mInputController; }
    }

    public float AutoMoveTolerance
    {
        get
        {
            return mFightConfig.PlayerAutoMoveInputTolerance;
        }
    }

    /// <summary>
    /// True only for an assistant that already occupies one of the two slots.
    /// </summary>
    public bool CanAddAssistRightNow(Assistant assistant)
    {
        return (mAssists[0] == assistant || mAssists[1] == assistant);
    }

    /// <summary>
    /// Snaps each present assistant to its follow position without changing slot states.
    /// </summary>
    public void ResetAssistantPosition()
    {
        for (int i = 0; i < PositionSlotNum; ++i)
        {
            if (mAssists[i] != null)
            {
                mAssists[i].GetTransform().position = mAssists[i].GetFollowPosition();
            }
        }        
    }

    /// <summary>
    /// For the slot holding this assistant, it rebinds the follow point, marks the slot ALIVE,
    /// teleports the assistant and rebuilds its own follow children and help-attack target; it
    /// stops without marking the slot when no follow transform is available, and does not change
    /// mAssists or mIndex.
    /// </summary>
    public void RetachAssistantPosition(Assistant assist)
    {
        for (int i = 0; i < PositionSlotNum; ++i)
        {
            if (mAssists[i] == assist)
            {
                if (this.mFightConfig.MOVE_TO_PLAYER)
                {
                    assist.mFollowTransfrom = this.entityTransform;
                }
                else
                {
                    assist.mFollowTransfrom = FollowTransform[i];
                }
                if (assist.mFollowTransfrom == null)
                {
                    break;
                }

                mPositionSlots[i] = EAssistantSlotState.ALIVE;
                assist.GetTransform().position = assist.mFollowTransfrom.position;
                assist.GetCharacterController().Move(new Vector3(0.0f, -10.0f, 0.0f));

                // Missing follow children are created on the assistant with the player's local
                // offsets; existing ones are reused.
                if (assist.GetTransform().Find("Position1") == null)
                {
                    GameObject obj1 = new GameObject("Position1");
                    GameObject obj2 = new GameObject("Position2");
                    obj1.transform.parent = assist.GetTransform();
                    obj2.transform.parent = assist.GetTransform();
                    obj1.transform.localPosition = FollowTransform[0].localPosition;
                    obj2.transform.localPosition = FollowTransform[1].localPosition;
                    assist.FollowTransform[0] = obj1.transform;
                    assist.FollowTransform[1] = obj2.transform;
                }
                else
                {
                    assist.FollowTransform[0] = assist.GetTransform().Find("Position1");
                    assist.FollowTransform[1] = assist.GetTransform().Find("Position2");
                }
                
                if (i == 0)
                {
                    assist.mTargetPositionTransform = mHelpAttackTargetTransformL;                    
                }
                else if (i == 1)
                {
                    assist.mTargetPositionTransform = mHelpAttackTargetTransformR;
                }
                break;
            }
        }   
    }

    /// <summary>
    /// Claims the first slot that is NONE or IN_DEAD; a dead occupant that is a different assistant
    /// is destroyed first. When both slots are ALIVE nothing happens and the assistant gets no
    /// slot.
    /// </summary>
    public void GetAssistPosition(Assistant assist)
    {
        for (int i = 0; i < PositionSlotNum; ++i)
        {
            if (mPositionSlots[i] == EAssistantSlotState.NONE || (mPositionSlots[i] == EAssistantSlotState.IN_DEAD))
            {
                if (mPositionSlots[i] == EAssistantSlotState.IN_DEAD && mAssists[i] != assist)
                {
                    mAssists[i].Destory();
                }

                mPositionSlots[i] = EAssistantSlotState.ALIVE;
                mAssists[i] = assist;                
                
                // MOVE_TO_PLAYER makes the assistant follow the player's own transform instead of
                // the per-slot follow point.
                if (this.mFightConfig.MOVE_TO_PLAYER)
                {
                    assist.mFollowTransfrom = this.entityTransform;
                }
                else
                {
                    assist.mFollowTransfrom = FollowTransform[i];
                }

                assist.GetTransform().position = assist.mFollowTransfrom.position;
                assist.GetCharacterController().Move(new Vector3(0.0f, -10.0f, 0.0f));

                if (assist.GetTransform().Find("Position1") == null)
                {
                    GameObject obj1 = new GameObject("Position1");
                    GameObject obj2 = new GameObject("Position2");
                    obj1.transform.parent = assist.GetTransform();
                    obj2.transform.parent = assist.GetTransform();
                    obj1.transform.localPosition = FollowTransform[0].localPosition;
                    obj2.transform.localPosition = FollowTransform[1].localPosition;
                    assist.FollowTransform[0] = obj1.transform;
                    assist.FollowTransform[1] = obj2.transform;
                }
                else
                {
                    assist.FollowTransform[0] = assist.GetTransform().Find("Position1");
                    assist.FollowTransform[1] = assist.GetTransform().Find("Position2");
                }


                if (i == 0)
                {
                    assist.mTargetPositionTransform = mHelpAttackTargetTransformL;
                }                
                else if (i == 1)
                {
                    assist.mTargetPositionTransform = mHelpAttackTargetTransformR;
                }
                assist.mIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Marks the slot IN_DEAD but keeps the reference so ReviveAssistants can reactivate it or
    /// GetAssistPosition can replace it.
    /// </summary>
    public void ReleasePositionSlot(Assistant assist)
    {
        if (null == assist)
        {
            return;
        }
        for (int i = 0; i < PositionSlotNum; ++i)
        {
            if (mAssists[i] == assist)
            {
                mPositionSlots[i] = EAssistantSlotState.IN_DEAD;
                break;
            }
        }
    }

    public Assistant GetAssistant(int index)
    {
        return mAssists[index];
    }

    /// <summary>
    /// Inverse of GetUnit: 0 for the player, 1 or 2 for the assistant slots, and 255 when the unit
    /// belongs to neither.
    /// </summary>
    public byte GetAssistantIndex(GameUnit unit)
    {
        if (this == unit)
        {
            return 0;
        }
        
        for (int i = 0; i < mAssists.Length; i++)
        {
            if (unit == mAssists[i])
            {
                return (byte)(i + 1);
            }
        }

        return 255;
    }

    /// <summary>
    /// Returns the first slot entry that differs from unit, which can be null; if slot 0 is empty
    /// the result is null even when slot 1 holds an assistant.
    /// </summary>
    public Assistant GetAnotherAssistant(GameUnit unit)
    {
        for (int i = 0; i < mAssists.Length; i++)
        {
            if (unit != mAssists[i])
            {
                return mAssists[i];
            }
        }

        return null;
    }

    /// <summary>
    /// With isFocus, returns the current combo unit's position or the player's; otherwise averages
    /// the player and living assistants, so a player at the origin and one assistant at (4,0,0)
    /// give (2,0,0).
    /// </summary>
    public Vector3 GetAveragePosition(bool isFocus = true)
    {
        if (isFocus)
        {
			if(GameUnit.CurrentComboGameUnit == null)
			{
				return  GetPosition();
			}
			return GameUnit.CurrentComboGameUnit.GetPosition();
        }
        int aliveUnitCount = 1;
        
        Vector3 sum = GetPosition();

        foreach (var assistant in mAssists)
        {
            if (assistant != null && assistant.InPlayingState())
            {
                sum += assistant.GetPosition();
                ++aliveUnitCount;
            }
        }

        return sum / aliveUnitCount;
    }

    public virtual void ActiveAfterSkill()
    {
    }

    /// <summary>
    /// Triggers the final skill's team effect on a random roll below its chance or unconditionally
    /// with ignoreChance, and returns whether it fired; Inspire heals MaxHp times the heal ratio,
    /// for example 200 times 0.1 is 20.
    /// </summary>
    protected bool ActiveAfterSkill(bool ignoreChance)
    {
        if (null != this.mFinalSkill)
        {
            if (this.mFinalSkill.SkillType == ESkillType.Inspire)
            {
                var realSkill = this.mFinalSkill as CharacterInspireSkill;
                if (UnityEngine.Random.value < realSkill.mChance || ignoreChance)
                {
                    this.AddCriticalOrPassive(0, "HUDTIP_INSPIRE");
                    this.OnHeal(null, this.MaxHp * realSkill.mHealRatio);
                    foreach (var assist in this.mAssists)
                    {
                        if (assist != null)
                        {
                            assist.mPassiveSkillManager.ActiveAfterSkill(ESkillType.Inspire);
                        }
                    }
                    return true;
                }
            }
            else if (this.mFinalSkill.SkillType == ESkillType.AllAttack)
            {
                var realSkill = this.mFinalSkill as CharacterAllAttackSkill;
                if (UnityEngine.Random.value < realSkill.mChance || ignoreChance)
                {
                    this.AddCriticalOrPassive(0, "HUDTIP_ALLATTACK");
                    foreach (var assist in this.mAssists)
                    {
                        if (assist != null)
                        {
                            assist.OnAllAttack();
                        }
                    }
                    return true;
                }
            }
            else if (this.mFinalSkill.SkillType == ESkillType.Berserker)
            {
                var realSkill = this.mFinalSkill as CharacterBerserkerSkill;
                if (UnityEngine.Random.value < realSkill.mChance || ignoreChance)
                {
                    this.AddCriticalOrPassive(0, "HUDTIP_BERSERKER");
                    this.mPassiveSkillManager.ActiveAfterSkill(ESkillType.Berserker);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The player takes over the combo: its act state becomes HELP_ATTACK, living assistants end
    /// theirs, and it becomes the global combo unit.
    /// </summary>
    public override void OnStartComboAttack()
    {
        base.OnStartComboAttack();
        this.SetActState(EActState.HELP_ATTACK);
        foreach (var assist in this.mAssists)
        {
            if (assist != null && assist.InPlayingState())
            {
                assist.EndComboAttack();
            }
        }      
        GameUnit.CurrentComboGameUnit = this;
    }

    public override void OnHelpAttackEnd()
    {
        base.OnHelpAttackEnd();        
        GameUnit.CurrentComboGameUnit = this;
    }

    /// <summary>
    /// The id is resolved as in GetUnit; absent or non-playing units are skipped.
    /// </summary>
    public void UnderAttackSetHP(int hp, int assitantId, bool isCritical)
    {
        GameUnit unit = this.GetUnit(assitantId);
        if (unit != null && unit.InPlayingState())
        {
            unit.UnderAttackSetHP(hp, isCritical);
        }
    }

    #region Do Beat Back
    /// <summary>
    /// In flag mode a hit slows the animation for a set duration and flashes on the next Update
    /// without changing state.
    /// </summary>
    protected void BeHitWithOutChangeState()
    {
        FlagModePlayerParameter flagModePlayerParameter = GameWorld.GetInstance().OnlineParameters.m_flagModePlayerParameter;
        float beHitAnimationSpeedRation = flagModePlayerParameter.m_beHitAnimationSpeedRation;
        float duration = flagModePlayerParameter.m_beHitDuration;
        mAnimationChangeSpeedBehaviour.ChangeSpeed(beHitAnimationSpeedRation, duration);
        mChangeShaderActive = false;
    }

    #endregion

    /// <summary>
    /// 0 is the player, 1 and 2 are assistant slots 0 and 1, and any other id returns null.
    /// </summary>
    public GameUnit GetUnit(int assisatntID)
    {
        if (assisatntID == 0)
        {
            return this;
        }
        int index = assisatntID - 1;
        if (0 <= index && index <= 1)
        {
            return GetAssistant(index);
        }
        return null;
    }

    /// <summary>
    /// Returns Vector3.zero when the unit is absent or not playing.
    /// </summary>
    public Vector3 GetPosition(int assistantId)
    {
        GameUnit unit = this.GetUnit(assistantId);
        if (unit != null && unit.InPlayingState())
        {
            return unit.GetPosition();
        }
        return Vector3.zero;
    }

    public virtual void EndHit()
    { }

    /// <summary>
    /// Flag-mode avatars add GameWorld's huge-player interval to hit timers.
    /// </summary>
    protected float GetAdditionCheckInterval()
    {
        return IsFlagMode() ? GameWorld.GetInstance().GetHugePlayerAttackInterval() : 0.0f;
    }

    /// <summary>
    /// Acts only on a change, so setting the current value again does nothing; playerNum is used
    /// only when entering.
    /// </summary>
    public void SetCatchFlag(bool catchFlag, int playerNum)
    {
        if (mCatchFlag != catchFlag)
        {
            if (mCatchFlag && !catchFlag)
            {
                ExitFlagMode();
            }
            else if (!mCatchFlag && catchFlag)
            {
                EnterFlagMode(playerNum);
            }
        }
    }

    /// <summary>
    /// Rescales attack and max HP for the team size while keeping the HP ratio; with 3 players the
    /// index is 1, and an original max of 200 with a factor of 1.5 gives 300, so 125 of 250 HP
    /// becomes 150. A local multiplayer player sends the new values.
    /// </summary>
    public void TuneOnlineTeam(int playerNum)
    {
        if (mCatchFlag)
        {
            int index = 4 - playerNum;
            FlagModePlayerParameter flagModePlayerParameter = GameWorld.GetInstance().OnlineParameters.m_flagModePlayerParameter;
            AttackPower = flagModePlayerParameter.m_attackPowerIncrease[index] * mBaseAttackPower;
            int currentHp = (int)(mOrignMaxHp * flagModePlayerParameter.m_hpIncrease[index]);
            float hpScale = (float)currentHp / (float)MaxHp;
            MaxHp = currentHp;
            float newCurrent = Hp * hpScale;
            Hp = (int)newCurrent;
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && IsLocal())
            {
                PlayerHpChangeRequest playerHpChangeRequest = new PlayerHpChangeRequest(Hp, MaxHp);
                GameApp.GetInstance().GetNetworkManager().SendRequest(playerHpChangeRequest);
            }
        }
    }

    // Should be called after all assistants in the team has entered
    public virtual void PostEnterFlagMode(int playerNum)
    {
        if (entityTransform != null)
        {
            FlagModePlayerParameter flagModePlayerParameter = GameWorld.GetInstance().OnlineParameters.m_flagModePlayerParameter;
            int index = 4 - playerNum;
            AttackPower = flagModePlayerParameter.m_attackPowerIncrease[index] * mBaseAttackPower;
            mMoveSpeed = BaseMoveSpeed;
            mOrignMaxHp = GetOriginMaxHp();
            MaxHp = (int)(mOrignMaxHp * flagModePlayerParameter.m_hpIncrease[index]);
            Hp = MaxHp;
            BaseMoveSpeed = mMoveSpeed * flagModePlayerParameter.m_moveSpeedDecrease;
            mAnimationSpeed = flagModePlayerParameter.m_animationSpeed;
            mTurnAroundSpeed = flagModePlayerParameter.m_turnAroundSpeed;
            foreach (var assist in this.mAssists)
            {
                if (assist != null)
                {
                    assist.EnterFlagMode();
                }
            }
            mCatchFlag = true;
            if (IsLocal())
            {
                TopviewCamera.GetInstance().ChangePlayerTransform(this);
            }

            this.CleanPassiveSkill();
            this.skillAgain = false;
            this.isCanBeHit = true;
            this.IsInTeamCombo = false;
        }
    }

    /// <summary>
    /// 玩家角色与伙伴同时进入旗子模式
    /// </summary>
    /// <param name="playerNum"></param>
    protected virtual void EnterFlagMode(int playerNum)
    {
        if (this.entityTransform != null)
        {
            GameObject prefab = AllPlayerConfig.sInstance.m_OnlinePlayer;
            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            go.SetActive(true);
            go.transform.parent = null;
            Player.RefreshAvatar(this, PrefabName.OnlinePlayer, go);
            PostEnterFlagMode(playerNum);
        }
    }

    // Should be called after all assistants in the team has exited
    public virtual void PostExitFlagMode()
    {
        if (entityTransform != null)
        {
            AttackPower = mBaseAttackPower;
            BaseMoveSpeed = mMoveSpeed;
            mAnimationSpeed = 1.0f;
            mTurnAroundSpeed = 1.0f;
            MaxHp = mOrignMaxHp;
            Hp = MaxHp;
            foreach (var assist in this.mAssists)
            {
                if (assist != null)
                {
                    assist.ExistFlagMode();
                }
            }
            mCatchFlag = false;
            if (IsLocal())
            {
                TopviewCamera.GetInstance().ChangePlayerTransform(this);
            }
        }
    }

    /// <summary>
    /// 退出旗子模式，玩家角色与伙伴同时退出旗子模式
    /// </summary>
    protected virtual void ExitFlagMode()
    {
        if (this.entityTransform != null)
        {
            int skillTypeValue = this.GetSkillTree().GetFinalSkillModelType();
            string prefab = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillTypeValue, false);
            if (skillTypeValue == (int)(-1))
            {
                this.RefreshAvatar(prefab);
                PostExitFlagMode();
            }
            else
            {
                GameObject obj = AllPlayerConfig.GetBySkillMode(skillTypeValue);
                GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
                go.SetActive(true);
                go.transform.parent = null;
                Player.RefreshAvatar(this, prefab, go);
                PostExitFlagMode();
            }
        }
    }

    /// <summary>
    /// Assistants are reset only when the player itself has a passive skill manager.
    /// </summary>
    public void ResetStruggleTime()
    {
        if (this.mPassiveSkillManager != null)
        {
            this.mPassiveSkillManager.ResetStruggleTime();
            foreach (var assist in this.mAssists)
            {
                if (assist != null)
                {
                    assist.mPassiveSkillManager.ResetStruggleTime();
                }
            }
        }
    }

    /// <summary>
    /// 当玩家或伙伴进入旗子模式的时候，玩家和伙伴之前的被动效果都将清除。
    /// </summary>
    public void CleanPassiveSkill()
    {
        if (this.mPassiveSkillManager != null)
        {
            this.mPassiveSkillManager.Clean();
            foreach (var assist in this.mAssists)
            {
                if (assist != null)
                {
                    assist.mPassiveSkillManager.Clean();
                }
            }
        }
    }

    public SkillTree GetSkillTree()
    {
        return this.mSkillTree;
    }

    /// <summary>
    /// All skill starts run before any passive manager is activated, so activation sees every
    /// unit's started skills.
    /// </summary>
    public void ApplyPassiveSkill()
    {
        this.CleanPassiveSkill();
        this.GetSkillTree().Start();
        foreach (var assist in this.mAssists)
        {
            if (assist != null)
            {
                assist.StartTeamSkill();
            }
        }
        this.mPassiveSkillManager.Active();
        foreach (var assist in this.mAssists)
        {
            if (assist != null)
            {
                assist.mPassiveSkillManager.Active();
            }
        }
    }

    public void ApplySkillImprovement()
    {
        this.ApplyImprovement();
        foreach (var assist in this.mAssists)
        {
            if (assist != null)
            {
                assist.ApplyImprovement();
            }
        }
    }

    /// <summary>
    /// mCatchFlag alone drives turning, VFX and friction, but flag-mode damage and speed rules need
    /// multiplayer as well.
    /// </summary>
    public bool IsFlagMode()
    {
        return mCatchFlag && GameApp.GetInstance().GetGameMode().IsMultiPlayer();
    }

    public override float GetFriction()
    {        
        FlagModePlayerParameter flagModePlayerParameter = GameWorld.GetInstance().OnlineParameters.m_flagModePlayerParameter;
        return mCatchFlag ? flagModePlayerParameter.m_forceFriction : 1.0f;
    }

    /// <summary>
    /// Replaces the chain skill with whatever mSkillList holds for that type.
    /// </summary>
    public void SetChainSkill(ESkillType skill)
    {
        mChainSkill = GetSkill(skill);
    }

    /// <summary>
    /// mBaseAttackPower is taken from BaseAttackPower as the base class reports it, after
    /// AttackPower is set from the save.
    /// </summary>
    public void RefreshAbilities(SerializedPlayer serializedPlayer)
    {
        Hp = MaxHp = serializedPlayer.GetParam(EParamName.HP, 0);
        AttackPower = serializedPlayer.GetParam(EParamName.ATTACK, 0);
        BaseDefensePower = serializedPlayer.GetParam(EParamName.DEFENSE, 0);
        mBaseAttackPower = BaseAttackPower;
    }

    /// <summary>
    /// The list is reused between calls, but ToArray gives callers their own array, so holding the
    /// result is not affected by later calls.
    /// </summary>
    protected List<GameUnit> mAllGameUnits = new List<GameUnit>();
    public virtual GameUnit[] GetAllUnits()
    {
        mAllGameUnits.Clear();
        mAllGameUnits.Add(this);
        foreach (var assist in mAssists)
        {
            if (assist != null)
            {
                mAllGameUnits.Add(assist);
            }
        }
        return mAllGameUnits.ToArray();
    }

	/// <summary>
	/// Also clears the hit timers of every assistant present.
	/// </summary>
	public override void CleanCheckHitTimer()
	{
		base.CleanCheckHitTimer();
		foreach (var assist in this.mAssists)
		{
			if (assist != null)
			{
				assist.CleanCheckHitTimer();
			}
		}
	}

    /// <summary>
    /// Dead slots with an assistant are reactivated; with fullHp, living assistants are also healed
    /// to max.
    /// </summary>
    public void ReviveAssistants(bool fullHp)
    {
        for (int index = 0; index < PositionSlotNum; index++)
        {
            if (mPositionSlots[index] == EAssistantSlotState.IN_DEAD)
            {
                if (mAssists[index] != null)
                {
                    mPositionSlots[index] = EAssistantSlotState.ALIVE;
                    this.mAssists[index].Reactivate();
                }
            }
            else if (fullHp && mPositionSlots[index] == EAssistantSlotState.ALIVE)
            {
                mAssists[index].ChangeHp(mAssists[index].MaxHp);
            }
        }
    }

    public bool NeedReviveAssistants()
    {
        for (int index = 0; index < PositionSlotNum; index++)
        {
            if (mPositionSlots[index] == EAssistantSlotState.IN_DEAD)
            {
                return true;
            }
        }
        return false;
    }

    public int MatchVenusNum
    {
        get;
        set;
    }

    public float RoundVenusNum
    { 
        get; 
        set; 
    }

    /// <summary>
    /// Truncates toward zero, so 2.7 gives 2.
    /// </summary>
    public int RoundVenusCount
    {
        get
        {
            return (int)(RoundVenusNum);
        }
    }

    protected bool HasAssistant()
    {
        bool hasAssist = false;
        foreach (var assist in mAssists)
        {
            if (assist != null)
            {
                hasAssist = true;
                break;
            }
        }
        return hasAssist;
    }

    /// <summary>
    /// Refreshes the name tag label and the multiplayer panel so the new count is displayed.
    /// </summary>
    public void OnVenusNumChanged()
    {
        if (null != mPlayerName)
        {
            UILabel userName = mPlayerName.GetComponentInChildren<UILabel>();
            if (null != userName)
            {
                userName.text = GetDisplayName();
            }
        }
        if (null != UIMultiplayerPanel.sInstance)
        {
            UIMultiplayerPanel.sInstance.remotePlayerName.ForceUpdate();
        }
    }

    /// <summary>
    /// Shows "+1" when increaseNum is zero or less and "+n" otherwise, so 3 gives "+3".
    /// </summary>
    public void OnPickVenus(int increaseNum)
    {
        OnVenusNumChanged();

        string str = "+1";
        if (increaseNum > 0)
        {
            str = "+" + increaseNum;
        }
        AddHUDText(str, HUDManager.EScreen2DText.GOLD);

        if (this.IsValid())
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_pickup", GetTransform(), GetStunVFXPos(), GetTransform().forward, 3.0f);
        }
    }

    /// <summary>
    /// A local player's name becomes its role name, with the seat id appended for guests, and is
    /// written to the name tag label.
    /// </summary>
    public void DisplayVenusNum()
    {
        var userInfo = GameApp.GetInstance().GetUserState();
        if (IsLocal() && (userInfo != null))
        {
            string name = userInfo.GetRoleName();

            if (Lobby.GetInstance().IsGuest)
            {
                name += GetSeatID();
            }
            SetDisplayName(name);
        }

        if (null != mPlayerName)
        {
            UILabel userName = mPlayerName.GetComponentInChildren<UILabel>();
            if (null != userName)
            {
                userName.text = GetDisplayName();
            }
        }
    }

    /// <summary>
    /// Returns the pooled name tag after the base cleanup and clears the reference so it is not
    /// returned twice.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        if (mPlayerName != null)
        {
            ObjectPool.sGetInstance().HUDDeallocate(mPlayerName);
            mPlayerName = null;
        }
    }

    /// <summary>
    /// Moves the origin from the screen corner to the centre and scales to HUD units; with a half
    /// width of 640, screen x 800 becomes 160 times Ratio.
    /// </summary>
    public Vector3 GetScreenPos(Vector3 worldPos)
    {
        Vector3 screenPos = TopviewCamera.GetInstance().GetScreenPos(worldPos);
        screenPos.x -= HUDManager.HalfWidth;
        screenPos.y -= HUDManager.HalfHeight;
        screenPos *= HUDManager.Ratio;
        return screenPos;
    }

    /// <summary>
    /// Only in flag mode do present assistants re-enter flag mode.
    /// </summary>
    public virtual void Rebirth()
    {
        if (IsFlagMode())
        {
            foreach (Assistant assistant in mAssists)
            {
                if (assistant != null)
                {
                    assistant.EnterFlagMode();
                }
            }
        }
    }

    /// <summary>
    /// Lets the static RefreshAvatar reach GameUnit.Init, which cannot be called through base from
    /// static code.
    /// </summary>
    private void BaseInit()
    {
        base.Init();
    }

    /// <summary>
    /// Picks the animation names for the prefab, swaps in the given model, reinitializes the base
    /// and puts the new model at the old position and rotation before rebinding children and
    /// returning to idle.
    /// </summary>
    public static void RefreshAvatar(Player player, string prefab, GameObject go)
    {
        if (prefab.Equals(PrefabName.OnlinePlayer))
        {
            player.mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.OnlinePlayer);
        }
        else
        {
            player.mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.NormalPlayer);
        }

        Vector3 oldPos = player.GetPosition();
        Quaternion oldRot = player.GetTransform().rotation;

        player.RefreshAvatar(go);
        player.BaseInit();
        go.transform.parent = null;
        go.transform.position = oldPos;
        go.transform.rotation = oldRot;
        if (player.entityObject != null)
        {
            GameWorld.ChangeHat(player.entityObject, player.mEquipments.GetHatType());
        }
        player.AfterObjectInit();
        player.StartIdle();
    }

    /// <summary>
    /// Same sequence as the static overload, except the new model comes from the object pool.
    /// </summary>
    public void RefreshAvatar(string prefab)
    {
        if (prefab.Equals(PrefabName.OnlinePlayer))
        {
            mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.OnlinePlayer);
        }
        else
        {
            mAnimNames = AnimNames.sGetInstance().GetNames(AnimNames.ECharacter.NormalPlayer);
        }

        Vector3 oldPos = GetPosition();
        Quaternion oldRot = GetTransform().rotation;

        GameObject go = ObjectPool.sGetInstance().Allocate(prefab, false);
        this.RefreshAvatar(go);
        base.Init();
        go.transform.parent = null;
        go.transform.position = oldPos;
        go.transform.rotation = oldRot;
        if (entityObject != null)
        {
            GameWorld.ChangeHat(entityObject, mEquipments.GetHatType());
        }
        AfterObjectInit();
        StartIdle();
    }

    public override bool IsInStunState()
    {
        return mPlayerState == STUN_STATE;
    }

    /// <summary>
    /// Half a unit ahead of the weapon collider along the player's facing.
    /// </summary>
    public Vector3 GetCurvedShotPosition()
    {
        return this.WeaponCollider.transform.position + this.GetTransform().forward * 0.5f;
    }

    /// <summary>
    /// Avoids restarting the frozen state when it is already active.
    /// </summary>
    public override void StartFrozen()
    {
        if (this.mPlayerState != PLAYER_FROZEN_STATE)
        {
            SetState(PLAYER_FROZEN_STATE);
        }
    }

    /// <summary>
    /// 将玩家当前角色动作状态发送到服务器，转发给其他玩家。
    /// </summary>
    /// <param name="state">动作状态</param>
    protected void SendPlayerState(PlayerState state)
    {
        if (state != BE_HIT_STATE && state != STUN_STATE && state != PLAYER_FROZEN_STATE)
        {
            byte playerStateId = PlayerStateChangeResponse.GetPlayerStateId(state);
            PlayerStateChangeRequest playerMoveRequest = new PlayerStateChangeRequest(playerStateId);
            GameApp.GetInstance().GetNetworkManager().SendRequest(playerMoveRequest);
        }
    }

    public void ReplayState(PlayerState state)
    {
        RealSetState(state);
    }

    /// <summary>
    /// Combo order for GetNextAttackState; the fifth slot is filled or emptied by Read.
    /// </summary>
    private PlayerState[] mMeleeAttackStates = new PlayerState[] {
        MELEE_ATTACK_STATE,
        MELEE_ATTACK_STATE_02, 
        MELEE_ATTACK_STATE_03,
        MELEE_ATTACK_STATE_04,
        null,
    };

    /// <summary>
    /// Returns the state after the given one: 03 gives 04, 04 gives the fifth slot (possibly null),
    /// and the last slot or any state not in the chain gives null.
    /// </summary>
    public PlayerState GetNextAttackState(PlayerState state)
    {
        for (int i = 0; i < mMeleeAttackStates.Length; ++i)
        {
            if (mMeleeAttackStates[i] != null && mMeleeAttackStates[i] == state)
            {
                if (i == mMeleeAttackStates.Length - 1)
                {
                    return null;
                }
                return mMeleeAttackStates[i + 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Declared with new, so a call through a GameUnit-typed reference runs the base version
    /// instead of this one.
    /// </summary>
    public new virtual Collider GetBodyCollider()
    {
        if (this.bodyCollider != null)
        {
            return this.bodyCollider;
        }
        else
        {
            return base.GetBodyCollider();
        }
    }

	/// <summary>
	/// Makes the player and its assistants invincible for GameWorld's FFA interval, colouring them
	/// only when isVisible.
	/// </summary>
	public virtual void BecomeInvin(bool isVisible)
	{
        timeInvinInterval = GameWorld.GetInstance().GetFFAInvinInterval();
		IsInvincible = true;
		timeStartInvi = Time.time;
		for (int i = 0; i < PositionSlotNum; i++)
		{
			Assistant assist = this.GetAssistant(i);
			if (assist != null)
			{
				assist.IsInvincible = true;
				if (isVisible)
				{
					assist.SetChainColor(true);
				}
			}
		}
		if (isVisible)
		{
			this.SetChainColor(true);
		}
	}

	float timeStartInvi;
    float timeInvinInterval = 10.0f;
	/// <summary>
	/// Ends invincibility once the interval has passed: started at 12.0 with an interval of 10, it
	/// clears on the first frame after 22.0 and resets colours on every unit.
	/// </summary>
	protected void UpdateInvin()
	{
		if (IsInvincible && ((Time.time - timeStartInvi) > timeInvinInterval))
		{
			IsInvincible = false;
			for (int i = 0; i < PositionSlotNum; i++)
			{
				Assistant assist = this.GetAssistant(i);
				if (assist != null)
				{
					assist.IsInvincible = false;
					assist.SetChainColor(false);
				}
			}
			this.SetChainColor(false);
		}
	}

    /// <summary>
    /// Only FFA mode reattaches the halo, keyed by seat id.
    /// </summary>
    public virtual void ReAttachHalo()
    {
        if (GameApp.GetInstance().GetGameMode().IsFFAMode())
        {
            int seatID = this.GetSeatID();
            ReAttachHaloInFFA(seatID);
        }
    }
}
