/*
 * Implements the shared combat unit for a Unity scene. Stats keep a base value, and the effective
 * value adds passive-skill bonuses when read. Hits arrive three ways: OnHit works out damage
 * locally through CalculateDecreaseHP, OnHitNetwork returns a reaction state id without touching
 * Hp, and ReplicateOnHit replays that id with a server-given Hp. Each turns into HUD text,
 * knockback, buffs and state changes, which subclasses supply through virtual hooks. Move helpers
 * add to mMoveDelta during Update, and LateUpdate applies it once to the CharacterController
 * together with impact, gravity and remote correction. Enemies are the keys of mCheckHitTimers,
 * whose timers gate repeated hits. SetObject must run before Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameUnit : GameEntity
{
    public EGameUnitType GameUnitType { get; set; }
    public GameObject HitObject;
    public GameObject mHealVfxObject;
    public ECreatureType mCreatureType;
    /// <summary>
    /// Raw attack value. AttackPower adds the passive-skill bonus when read, and BaseAttackPower
    /// returns this value unchanged.
    /// </summary>
    private float attackpower;

    public virtual int Hp {get; set;}
    /// <summary>
    /// Snapshot of the Hp last reported by IsHpDescChanged. Init resets it to 0, so the first check
    /// after Init reports a change whenever Hp is nonzero.
    /// </summary>
    private int LastHudHp { get; set; }
    private int LastHudMaxHp { get; set; }
    
    /// <summary>
    /// Maximum HP without bonuses. MaxHp adds the passive-skill HP bonus on top, and GetOriginMaxHp
    /// returns this value as stored.
    /// </summary>
    private int maxHp;
    
    /// <summary>
    /// Duration handed to StartStun. The hit paths set it just before calling StartStun, from the
    /// debuff parameter or from a fixed multiplayer duration.
    /// </summary>
    public float mStunTime;
    public GameObject mStunObject;
    public float FrozenTime;

    protected GameObject soldierUiObj;
    protected GameObject AssistantSkillButton;
    protected UISprite mSkillSprite;
    protected UIFilledSprite mHudHp;
    protected UILabel mHudHpNum;
    protected UISprite mSkillFilledSprite;

    /// <summary>
    /// Float copy of Level, written by the Level setter each time the integer level changes.
    /// </summary>
    public float AcurateLevel;
    public Vector3 mLastPostion;

    protected Rigidbody rigidbody;
    protected Collider collider;
    protected CharacterController characterController;
    protected Vector3 characterControllerCenter;
    protected Animator mAnimator;
    protected GameUnit mTarget;

    /// <summary>
    /// Skills keyed by type. GetSkill, IsSkillTriggered and ResetAttack look entries up here, and
    /// Update and Deactivate visit every value.
    /// </summary>
    protected Dictionary<ESkillType, ICharacterSkill> mSkillList = new Dictionary<ESkillType, ICharacterSkill>();
    /// <summary>
    /// Buff state for this unit. SetObject makes this unit its owner and Update ticks it. The
    /// damage and speed code reads CurrentBuff right after a non-null GetBuff, so the type test
    /// must come first.
    /// </summary>
    public BuffController mBuffController = new BuffController();
    protected MainColorChangeBehaviour mColorChangeBehaviour = new MainColorChangeBehaviour();

    /// <summary>
    /// Compares Hp and MaxHp with the stored snapshot. When they differ it stores the new pair and
    /// returns true, so one change is reported only once; a second call with no change in between
    /// returns false.
    /// </summary>
    protected bool IsHpDescChanged()
    {
        if (Hp != LastHudHp || LastHudMaxHp != MaxHp)
        {
            LastHudHp = Hp;
            LastHudMaxHp = MaxHp;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Effective attack is the raw value plus the passive bonus: raw 100 with a bonus of 20 reads
    /// as 120. The setter stores only the raw part, so writing back a read value would fold the
    /// bonus in twice.
    /// </summary>
    public virtual float AttackPower
    {
        get{ return this.mPassiveSkillManager != null ? attackpower + mPassiveSkillManager.GetImproveAttackPower() : attackpower; }
        set{ attackpower = value; }
    }

    public float BaseAttackPower
    {
        get { return attackpower; }
    }

    /// <summary>
    /// Adds the passive defense bonus to BaseDefensePower, or adds 0 when no passive manager
    /// exists.
    /// </summary>
    public float DefensePower
    {
        get 
        {
            float improveDefensePower = this.mPassiveSkillManager != null ? mPassiveSkillManager.GetImporveDefensePower() : 0;
            return BaseDefensePower + improveDefensePower;
        }
    }
    public float BaseDefensePower { get; set; }
    public float MoveSpeed
    {
        get{ return mPassiveSkillManager != null ? mPassiveSkillManager.ImproveMoveSpeed + BaseMoveSpeed : BaseMoveSpeed; }
    }
    public float BaseMoveSpeed { get; set; }
	public float BaseFlySpeed { get;set; }
    public float AttackSpeed
    {
        get{ return mPassiveSkillManager != null ? mPassiveSkillManager.ImproveAttackSpped + BaseAttackSpeed : BaseAttackSpeed; }
    }
    public float BaseAttackSpeed { get; set; }
    /// <summary>
    /// Seconds between attacks, equal to 10 / AttackSpeed: an AttackSpeed of 10 gives 1 second and
    /// 20 gives 0.5 seconds. An AttackSpeed of 0 divides by zero, which gives positive infinity in
    /// float arithmetic.
    /// </summary>
    public float AttackInterval { get { return 1.0f / (0.1f * AttackSpeed); } }
    public float CritProbability
    {
        get{ return mPassiveSkillManager != null ? mPassiveSkillManager.ImproveCritProbability + BaseCritProbability : BaseCritProbability; }
    }
    public float BaseCritProbability { get; set; }
    public float SkillUseProbality { get; set; }
    /// <summary>
    /// Effective maximum HP: the stored maxHp plus the passive HP bonus when a passive manager
    /// exists. The setter writes only the stored part.
    /// </summary>
    public int MaxHp
    {
        get { return mPassiveSkillManager != null ? maxHp + mPassiveSkillManager.GetImproveHp() : maxHp; }
        set { maxHp = value; }
    }

    public int EquipMaxHp { get; set; }

    public int GetOriginMaxHp()
    {
        return maxHp;
    }

    public float HatredScale{get;set;}
    public float Experience{get;set;}
    /// <summary>
    /// Returns 0 when MaxHp is 0 to avoid dividing by zero. Otherwise it is a float ratio: Hp 30 of
    /// 120 gives 0.25.
    /// </summary>
    public float HpPercent{ get{ return this.MaxHp == 0 ? 0 : (float)Hp / (float)this.MaxHp; } }
    public string HpDesc { get{ return Hp + "/" + MaxHp; } }
    /// <summary>
    /// Setting this writes only mCanBeHit. Reading also requires that the unit is neither in a team
    /// combo nor invincible, so setting true during a combo does not make the unit hittable.
    /// </summary>
    public virtual bool isCanBeHit {
		get {return mCanBeHit && !IsInTeamCombo && !IsInvincible;}
		set {mCanBeHit = value;}
    }
    private bool mCanBeHit;
    public bool IsInvincible;
	public float StateStartTime;
	public bool IsParameterImproved = false;
    public Dictionary<ESkillType, ICharacterSkill> SkillList { get { return mSkillList; } }

    private int level = 1;
    /// <summary>
    /// The setter also copies the value into AcurateLevel, so the two stay equal unless
    /// AcurateLevel is written directly.
    /// </summary>
    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            AcurateLevel = value;
        }
    }
	
    public int Type { get; set; }

    protected bool mIsActive = true;
    /// <summary>
    /// Needs three things: the logical flag, an existing entity object, and that object's own
    /// active flag.
    /// </summary>
    public bool IsActive { get { return mIsActive && entityObject != null && entityObject.activeSelf; } }

    protected virtual float HelpAttackSpeedRatio { get { return 2; } }

    public GameUnit HelpAttackTarget { get { return mHelpAttackTarget; } set { mHelpAttackTarget = value; } }
    public ICharacterSkill ChainSkill { get{ return mChainSkill; } }
    public ICharacterSkill HelpAttackSkill { get { return mNormalSkill; } }

    /// <summary>
    /// Reads through mChainSkill, which starts null, so it throws a NullReferenceException until a
    /// chain skill has been assigned.
    /// </summary>
    public CreatureState ChainState{ get { return mChainSkill.mCreatureState; } }
    /// <summary>
    /// Index into mAnimNames of the clip last requested by PlayAnim. It is -1 until then, and
    /// UpdateCurrentAnimTime uses it as an array index whenever an animator exists.
    /// </summary>
    protected int mAnimIndex = -1;

    public int AnimIndex { get { return mAnimIndex; } }

    /// <summary>
    /// Slot 0 holds the animator's current state on layer 0 and slot 1 its next state.
    /// UpdateCurrentAnimTime refreshes both each frame before the time queries read them.
    /// </summary>
    protected AnimatorStateInfo[] mAnimStateInfo = new AnimatorStateInfo[2];

    /// <summary>
    /// The keys are the units this one treats as enemies (see IsEnemy and the targeting searches).
    /// Each value limits how often that enemy can be hit.
    /// </summary>
    public Dictionary<GameUnit, Timer> mCheckHitTimers = new Dictionary<GameUnit, Timer>();
    public List<GameUnit> mHealedGameUnitList = new List<GameUnit>();
    /// <summary>
    /// Interval used for new enemy timers. It starts at 0.2 seconds, and ResetAttack replaces it
    /// with the HitInterval of the skill being reset.
    /// </summary>
    protected float TimerInterval = 0.2f;

	/// <summary>
	/// Enemies struck by the current attack. GetLastHitEnemy picks the nearest one from here, and
	/// ResetAttack clears the list.
	/// </summary>
	public List<GameUnit> mLastHitEnemyList = new List<GameUnit>();

    // Cache move direction per frame to avoid multiple movement component locating a
    // charController component calling Move functions each;
    // This is direction AND SPEED
    protected Vector3 mMoveDelta;
    protected EActState mActState = EActState.NORMAL;
    /// <summary>
    /// Buffer shared by the enemy queries. Each query clears and refills it and returns the same
    /// list, so a list a caller still holds changes on the next query.
    /// </summary>
    protected List<GameUnit> mTempGameUnitList = new List<GameUnit>();

	/// <summary>
	/// Objects parented with Attach. Deactivate unparents and hides those still under this unit.
	/// </summary>
	public List<GameObject> mAttachList = new List<GameObject>();
    protected bool mIsHitOnNormalCritical = true;
    protected bool mIsHitOnHelpAttack = true;
    public bool mIsUseGravity = true;

	protected AnimationChangeSpeedBehaviour mAnimationChangeSpeedBehaviour = new AnimationChangeSpeedBehaviour();

    /// <summary>
    /// Shared by every unit. Added per second to the movement delta when gravity applies.
    /// </summary>
    public static Vector3 Gravity = -9.8f * Vector3.up;

    public Transform[] FollowTransform = new Transform[2];

	public float mPushTime = 0.3f;

    public static Color defaultColor = Color.black;

    public static Bounds mBounds = default(Bounds);

	protected Timer mChooseSkillTimer = new Timer(1.0f);

    private Vector3 mMotionFeedback = Vector3.zero;
    /// <summary>
    /// Index into sMotionPercents of the next correction step. -1 means no correction is pending;
    /// SetRemoteMotionFeedback sets it to 4.
    /// </summary>
    private int mRemoteFeedbackCount = -1;
    /// <summary>
    /// Extra velocity added to movement for hitMoveDuration seconds after SetHitSpeed.
    /// </summary>
    private Vector3 hitSpeed = Vector3.zero;

    /// <summary>
    /// Reused instance: GetNetworkID overwrites its fields and returns this same object each time.
    /// </summary>
    private NetworkID mNetworkID = new NetworkID(-1, 255);

    /// <summary>
    /// Queue of floating texts. ShowHUDText works only on the head of the queue, so texts appear
    /// one after another.
    /// </summary>
    List<HUDText> mHUDTextList = new List<HUDText>();

    /// <summary>
    /// A pending floating text. Show displays it at the unit and records when it started. IsTimeOut
    /// turns true ScreenTextInterval seconds after Show and never before Show has run.
    /// </summary>
    private class HUDText
    {
        public String str;
        public HUDManager.EScreen2DText type;
        public float startTime;
        public bool alreadyStart;

        public HUDText(String str, HUDManager.EScreen2DText type)
        {
            this.str = str;
            this.type = type;
            alreadyStart = false;
        }

        public void Show(GameUnit unit)
        {
            HUDManager.GetInstance().DisplayScreen2DText(unit.GetPosition(), str, type, unit);
            startTime = Time.time;
            alreadyStart = true;
        }

        public bool IsShowing()
        {
            return alreadyStart;
        }

        public bool IsTimeOut()
        {
            return alreadyStart && (Time.time - startTime > CreatureParameter.GetInstance().ScreenTextInterval);
        }
    }

    /// <summary>
    /// Queued entry for the critical and passive display. A null localId means a critical damage
    /// number; otherwise the entry shows the passive named by localId.
    /// </summary>
    private class CriticalAndPassive
    {
        public string localId;
        public int decreaseHp;
    }

    List<CriticalAndPassive> mCriticalAndPassiveList = new List<CriticalAndPassive>();
    /// <summary>
    /// UpdateCriticalOrPassive shows a batch only when this 0.6 second timer is ready, so bursts of
    /// crits are grouped.
    /// </summary>
    Timer mCriticalAndPassiveTimer = new Timer(0.6f);

    public EActState mNextActState;

    /// <summary>
    /// Decay factors for remote correction. Built on first use by SetRemoteMotionFeedback and
    /// shared by all units.
    /// </summary>
    static float[] sMotionPercents = null;
    
    /// <summary>
    /// Last HP loss recorded by the hit paths. UnderAttackSetHP stores the raw difference, which is
    /// negative when the new Hp is higher.
    /// </summary>
    protected float mDecreaseHP = 0;
    public float LastAnimTime;
    /// <summary>
    /// Normalized progress of the tracked clip. Looping clips are wrapped into 0..1, and it is 0
    /// when another state is playing. IsAnimTriggered compares it with LastAnimTime.
    /// </summary>
    public float CurrentAnimTime;
    public float CurrentTotalAnimTime;
    /// <summary>
    /// Distance from the query point, written by the sorting enemy query so SortCompare can order
    /// enemies.
    /// </summary>
    public float TargetDistance;

    protected bool mIsHitByPlayer = false;
    public PassiveSkillManager mPassiveSkillManager;

    public Transform RootTransform;
    private Transform mBulletSpawnTransform;

    public Transform headTransform;
    public Transform Dragonmouth;

    public Vector3 mCharacterControllerDelta;

    protected Material mMaterial;
    public bool mChangeShaderActive;

    /// <summary>
    /// Clip state names indexed by mAnimIndex. They are used to test whether the animator has
    /// reached the requested clip.
    /// </summary>
    public string[] mAnimNames;
    /// <summary>
    /// Parameter table read by GetParam as an array indexed by EParamName values and by a few fixed
    /// indexes.
    /// </summary>
    protected CreatureParam mParam;

    protected GameUnit mHelpAttackTarget;
    public bool mIsHelpAttackSkill = false;

    public GameUnit() : base()
    {
    }

    /// <summary>
    /// Init stores here the last child collider it finds on the assistant or enemy collider layer.
    /// </summary>
    protected GameObject mPushBehaviourObject;
    
	public static GameUnit CurrentComboGameUnit;

    /// <summary>
    /// Creates the passive manager on the first call. Later calls keep the same instance, reset its
    /// struggle time and clean it, so references to it stay valid.
    /// </summary>
    public void InitPSkillManager(){
        if(null == mPassiveSkillManager){
            mPassiveSkillManager = new PassiveSkillManager(this);
        }else{
            mPassiveSkillManager.ResetStruggleTime();
            mPassiveSkillManager.Clean();
        }
    }
    public static Vector3 PreviousComboGameUnitPosition;
    
    public Vector3 mPushDirection;
    public bool mPushStateActive = false;
    public float mPushStartTime;
	
	protected ICharacterSkill mChainSkill = null;
	protected ICharacterSkill mNormalSkill = null;
	public ICharacterSkill CurrentSkill = null;

    /// <summary>
    /// Refills Hp to the effective MaxHp, passive HP bonus included.
    /// </summary>
    public void ApplyImprovement()
    {
        Hp = MaxHp;
    }
    
    public bool IsInTeamCombo = false;
    /// <summary>
    /// Shared bonus added to the speed ratio during a team combo. Init stores
    /// TeamComboMoveSpeedScale minus 1, so a scale of 1.5 adds 0.5.
    /// </summary>
    public static float mTeamComboMoveSpeedScale;

    public int HitNum;

    /// <summary>
    /// Sounds per animation index, each with the normalized time at which UpdateSound plays it.
    /// </summary>
    public Dictionary<int, List<SoundTime>> mAudioEvent;

    public bool skillAgain {get;set;}

    public SerializedRole mSerializedRole;

	#region network send

    /// <summary>
    /// UpdateTransform writes into this without a null check, so it must be assigned before network
    /// transforms arrive.
    /// </summary>
    protected NetworkTransformInterpolation interpolation;

	#endregion

	#region common hit event

    private float beHitTime = 0f;
    private float hitMoveDuration;
	
	/// <summary>
	/// Applies an Hp value decided elsewhere. The loss is old minus new Hp: 80 to 65 shows "-15".
	/// In FFA mode the number is red for the local unit and white otherwise. Outside FFA it is red
	/// for players and assistants and white for others. A crit also queues a large "Critical".
	/// mDecreaseHP keeps the raw difference, including a negative one.
	/// </summary>
	public void UnderAttackSetHP(int hp, bool isCritical)
	{
		int delta = Hp - hp;
		if(delta > 0)
		{
			if (GameApp.GetInstance().GetGameMode().IsFFAMode())
				AddHUDText("-" + delta, IsLocal() ? HUDManager.EScreen2DText.RED : HUDManager.EScreen2DText.WHITE);
			else if (GameUnitType == EGameUnitType.ASSISTANT || GameUnitType == EGameUnitType.PLAYER)
            	AddHUDText("-" + delta, HUDManager.EScreen2DText.RED);
			else
                AddHUDText("-" + delta, HUDManager.EScreen2DText.WHITE);
		}

        if (isCritical)
            AddHUDText("Critical", HUDManager.EScreen2DText.LARGE);

		mDecreaseHP = delta;
        Hp = hp;
	}
	
	/// <summary>
	/// Forces Hp to 0. If the passive manager has TeamStruggleSkill, its after-death activation
	/// runs instead of StartDead. Every enemy in mCheckHitTimers then gets OnKill.
	/// </summary>
	public void ReplicateStartDead(){
        Hp = 0;
        if (Hp <= 0)
        {
            if(mPassiveSkillManager != null){
                if(mPassiveSkillManager.IsExist(ESkillType.TeamStruggleSkill)){
                    mPassiveSkillManager.ActiveAfterDead();
                }else{
                    StartDead();
                }
            }else{
                StartDead();
            }
            
            foreach (GameUnit unit in this.mCheckHitTimers.Keys)
            {
                unit.OnKill(this);
            }
        }
	}
	
	/// <summary>
	/// Replays a hit decided remotely. stateId uses the codes returned by OnHitNetwork: 1 stun, 2
	/// floating, 3 hit. The attacker is told first, then Hp is set, then the raw hitForce is
	/// applied as impact. Unlike AddImpact, the force is not scaled by friction and the decay
	/// settings are left as they were.
	/// </summary>
	public void ReplicateOnHit(GameUnit unit, DamageProperty dp, int hp, int stateId, bool forceInRange = false)
	{
        SendHitMessage(unit, dp);
        UnderAttackSetHP(hp, dp.IsCritical);
		SetImpact(dp.hitForce);

        // Stays true when the attacker is null or invalid, so the state change is then accepted
        // without a distance test.
        bool isInRange = true;

        if (unit != null && unit.IsValid())
        {
            float range = 0;
            // The range comes from the local player's own skill radius: twice the radius for a
            // normal attack, and the plain radius for the two online skills.
            if (dp.skillType == ESkillType.CF_NormalAttack)
            {
                range = LocalPlayer.GetInstance().GetSkill(ESkillType.CF_NormalAttack).CollisionRadius * 2;
            }
            else if (dp.skillType == ESkillType.Online_CrazyRush || dp.skillType == ESkillType.Online_PoisonGas)
            {
                range = LocalPlayer.GetInstance().GetSkill(dp.skillType).CollisionRadius;
            }
            
            if(GameApp.GetInstance().GetGameMode().IsFFAMode())
                range = OnlineParameters.sInstance.m_FFAParameter.FFA_BeHitRange;
            
            // Other skill types keep range 0 outside FFA, and the strict comparison then makes
            // isInRange false. Such hits change state only with forceInRange.
            isInRange = Vector3.Distance(unit.GetPosition(), GetPosition()) < range;
        }
		
        if (forceInRange)
            isInRange = true;
        
		// Reactions apply only while alive. When OnHpChange returns true, the subclass has handled
		// the hit and no state is started.
		if (Hp > 0)
		{
            if (OnHpChange()) {

			}
            else if (dp.GetBuff(EBuffType.Stun) && stateId == 1 && isInRange)
			{
                // A player in flag mode gets the fixed multiplayer duration unless the hit came
                // from a bomb. The cast runs only after the type check has confirmed PLAYER.
                if (GameUnitType == EGameUnitType.PLAYER && (((Player)this).IsFlagMode() && (unit==null || unit.GameUnitType != EGameUnitType.BOMB)))
                    mStunTime = CreatureParameter.GetInstance().MultiPlayerSpecialEffectDuration;
                else
				    mStunTime = dp.Debuff.Parameter1;

				StartStun();
			}
			else if (stateId == 2 && isInRange)
            {
                StartBeFloatingHit();
            }
			else if (stateId == 3 && isInRange)
				StartBeHit();
            else
                OnHitWithoutChangeState(dp);

            mBuffController.HandleNormalDebuff(dp, unit);
		}

        // Runs even when the hit killed the unit, so the hit effect still shows.
        PlayHitVFX(unit, dp);
	}
	
	/// <summary>
	/// beHitSpeed will add to this
	/// </summary>
    public void SetHitSpeed(Vector3 _speed)
    {
        // Calling this again restarts the window. UpdateCharacterControllerMove adds hitSpeed
        // times deltaTime while less than hitMoveDuration seconds have passed since beHitTime.
        hitSpeed = _speed;
        beHitTime = Time.time;
        hitMoveDuration = OnlineParameters.sInstance.m_FFAParameter.FFA_HitMoveDuration;
    }
	
	#endregion
    
    protected float mImpactDecayTime;
	protected float mImpactDecaySpeed;
    /// <summary>
    /// Knockback velocity for CharacterController units. Linear decay runs in
    /// UpdateCharacterControllerMove and Lerp decay in UpdateImpact. Below a magnitude of 0.2
    /// (squared magnitude 0.04) it counts as no force.
    /// </summary>
    protected Vector3 mImpact = Vector3.zero;
    public Vector3 Impact { get { return mImpact; } }

    /// <summary>
    /// Simulates the decay of a push ahead of time to predict the total displacement and how long
    /// it lasts. It uses the current frame's deltaTime as a fixed step, so the result depends on
    /// frame rate. For example, at 0.02 s per step, a linear push of 10 decaying at 50 per second
    /// takes about 10 steps and gives roughly 2 units of travel. If deltaTime is 0, or the linear
    /// decay speed is not positive, no travel is predicted. With any decay type other than these two
    /// the result is zero, and duration is zero too.
    /// </summary>
    private Vector3 CalculateMoveDelta(Vector3 hitForce, ref float duration)
    {
        Vector3 moveDelta = Vector3.zero;

        // Reset first, so the out value is 0 on every early return.
        duration = 0;

        if (Time.deltaTime <= 0)
            return moveDelta;

        if (mImpactDecaysType == EPushForceDecay.Linear)
        {
            // The factor 2 matches how UpdateCharacterControllerMove applies 2 * mImpact, so the
            // prediction uses the same speed as real movement.
            while (hitForce.sqrMagnitude > 0.04 && mImpactDecaySpeed > 0)
            {
                moveDelta += hitForce * 2 * Time.deltaTime;
                duration += Time.deltaTime;

                hitForce = Vector3.MoveTowards(hitForce, Vector3.zero, mImpactDecaySpeed * Time.deltaTime);
            }
        }
        else if (mImpactDecaysType == EPushForceDecay.Lerp)
        {
            while (hitForce.sqrMagnitude > 0.04)
            {
                moveDelta += hitForce * 2 * Time.deltaTime;
                duration += Time.deltaTime;

                // Removes 10 * deltaTime of the remaining force each step: at 0.02 seconds a step
                // loses 20 percent.
                hitForce = Vector3.Lerp(hitForce, Vector3.zero, 10 * Time.deltaTime);
            }
        }

        return moveDelta;
    }
	
	/// <summary>
	/// Predicted landing point: the current position plus the travel simulated from the current
	/// mImpact. Call it after AddImpact so it predicts the new push. duration receives the
	/// predicted seconds.
	/// </summary>
	public Vector3 EndHitPosition(ref float duration)
    {
        return GetPosition() + CalculateMoveDelta(mImpact, ref duration);
    }

    public void ScaleImpact(float fScale)
    {
        // Scales the remaining knockback, including its direction sign when fScale is negative.
        // The linear decay speed is not recalculated.
        mImpact *= fScale;
    }

    /// <summary>
    /// Called from FixedUpdate, where Time.deltaTime returns the fixed timestep. Only Lerp decay is
    /// handled here, and small remainders snap to zero so IsNoExternalForce turns true.
    /// </summary>
    public void UpdateImpact()
    {
        if (mImpact.sqrMagnitude > 0.04)
        {
            if (mImpactDecaysType == EPushForceDecay.Lerp)
            {
                mImpact = Vector3.Lerp(mImpact, Vector3.zero, 10 * Time.deltaTime);

                if (mImpact.sqrMagnitude < 0.04)
                {
                    mImpact = Vector3.zero;
                }
            }
        }
	}

    public UnitEquipment mEquipments = new UnitEquipment();

    /// <summary>
    /// Clears leftover knockback before binding the new object. The CharacterController and its
    /// center are replaced only when the new object has one, otherwise the previous reference
    /// stays. Experience and level start over at 0 and 1.
    /// </summary>
    public override void SetObject(GameObject obj)
    {
        mImpact = Vector3.zero;
        base.SetObject(obj);
        collider = entityObject.collider;
        rigidbody = entityObject.rigidbody;
        if (entityObject.GetComponent<CharacterController>() != null)
        {
            characterController = entityObject.GetComponent<CharacterController>();
            characterControllerCenter = characterController.center;
        }
        
        mAnimator = entityObject.GetComponentInChildren<Animator>();
        mBuffController.SetOwner(this);
        
        this.Experience = 0;
        this.Level = 1;
    }
	
	/// <summary>
	/// Returns null with a warning when the unit lacks the skill, so callers must check the result.
	/// </summary>
	public ICharacterSkill GetSkill(ESkillType skill)
    {
        if (!mSkillList.ContainsKey(skill))
        {
            Debug.LogWarning("No " + skill);
            return null;
        }
        return mSkillList[skill];
    }

    /// <summary>
    /// Detects a crossing of the normalized time since the last sample. Forward: last 0.3, current
    /// 0.5 and time 0.4 gives true. After a loop wraps, last 0.9, current 0.1 and time 0.05 also
    /// gives true. PlayAnim sets both samples to -1, so an event at time 0 fires on the first
    /// sample.
    /// </summary>
    public bool IsAnimTriggered(float time)
    {
        if (LastAnimTime < time && CurrentAnimTime >= time)
            return true;
        else if (CurrentAnimTime >= time && CurrentAnimTime < LastAnimTime)
            return true;
        return false;
    }

    /// <summary>
    /// Uses the x component of the skill's AttackCheckRange as the trigger time. Without the skill
    /// it logs a warning and returns false.
    /// </summary>
    public bool IsSkillTriggered(ESkillType skill)
    {
        if (mSkillList.ContainsKey(skill))
        {
            return IsAnimTriggered(mSkillList[skill].AttackCheckRange.x);
        }
        Debug.LogWarning("" + skill + " no Anim Event.");
        return false;
    }

    /// <summary>
    /// Orders ascending by TargetDistance, nearest first.
    /// </summary>
    private static int SortCompare(GameUnit obj1, GameUnit obj2)
    {
        if (obj1.TargetDistance > obj2.TargetDistance)
            return 1;
        else if (obj1.TargetDistance == obj2.TargetDistance)
            return 0;
        else
            return -1;
    }
    
    /// <summary>
    /// Attack range is always scaled by the equipment range rate. When IsParameterImproved is set,
    /// HP, attack and defense are multiplied by entries at fixed indexes of the same array, and
    /// four other parameters are replaced by entries at fixed indexes. Any other case returns the
    /// raw entry at the parameter's index.
    /// </summary>
    public virtual float GetParam(EParamName param)
    { 
        if (param == EParamName.ATTACK_RANGE)
        {
            return mParam.mParams[(int)param] * mEquipments.EquipmentIncreaseRangeRate();
        }
        else if (param == EParamName.HP && IsParameterImproved)
        {
            return mParam.mParams[(int)param] * mParam.mParams[21];
        }
        else if (param == EParamName.ATTACK && IsParameterImproved)
        {
            return mParam.mParams[(int)param] * mParam.mParams[22];
        }
        else if (param == EParamName.DEFENSE && IsParameterImproved)
        {
            return mParam.mParams[(int)param] * mParam.mParams[23];
        }
        else if (param == EParamName.ATTACK_SPEED && IsParameterImproved)
        {
            return mParam.mParams[27];
        }
        else if (param == EParamName.MOVE_SPEED && IsParameterImproved)
        {
            return mParam.mParams[28];
        }
        else if (param == EParamName.CRIT && IsParameterImproved)
        {
            return mParam.mParams[29];
        }
        else if (param == EParamName.SKILL && IsParameterImproved)
        {
            return mParam.mParams[30];
        }
        return mParam.mParams[(int)param];
    }

    public Transform FindChild(string name)
    {
        // Resolves the name as a path below the "Root" child, so bones are found only under that
        // hierarchy.
        return entityTransform.FindChild("Root/" + name);
    }
    
    public Transform FindChildWithTag(string tagName)
    {
        // Returns the first match in GetComponentsInChildren order, which includes this object and
        // skips inactive children, or null when none matches.
        Transform[] childs = entityObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            if (t.tag == tagName)
                return t;
        }

        return null;
    }

    public Vector3 TargetLookPosition;

    /// <summary>
    /// Sets up a freshly bound object. It needs a "Root" child: when missing, one is created and
    /// the Bip01 (else Bip02) bone is moved under it. If neither bone exists, the empty Root
    /// remains and RootTransform stays null. Init also resets per-life flags and HUD timers, so it
    /// suits reuse of a pooled unit.
    /// </summary>
    public virtual void Init()
    {
        isCanBeHit = true;
        RootTransform = entityTransform.FindChild("Root");
        if (RootTransform == null)
        {
            GameObject rootObj = new GameObject("Root");
            rootObj.transform.parent = entityObject.transform;
            rootObj.transform.localPosition = Vector3.zero;
            rootObj.transform.localRotation = Quaternion.identity;

            RootTransform = entityTransform.FindChild("Bip01");
            if (RootTransform == null)
            {
                RootTransform = entityTransform.FindChild("Bip02");
            }
            if (RootTransform != null)
            {
                RootTransform.parent = rootObj.transform;
                RootTransform = rootObj.transform;
            }
        }

        mIsActive = true;
        mIsHitByPlayer = false;
        // Head bone is tried in three names. Hit effects are parented to headTransform, so it can
        // be null if none match.
        headTransform = GetTransform().FindChild(BoneName.EnemyHead);
        if (headTransform == null)
        {
            headTransform = GetTransform().FindChild(BoneName.SmallEnemyHead);
        }
        if (headTransform == null)
        {
            headTransform = GetTransform().FindChild(BoneName.DragonBossHead);
        }

        Dragonmouth = FindChild(BoneName.DragonMouth);

        // When several colliders match, the last one found wins.
        Collider[] collidersList = entityObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in collidersList)
        {
            if (c.gameObject.layer == PhysicsLayer.ASSISTANT_COLLIDER ||
                c.gameObject.layer == PhysicsLayer.ENEMY_COLLIDER)
            {

                mPushBehaviourObject = c.gameObject;
            }
        }
        SkinnedMeshRenderer r = entityObject.GetComponentInChildren<SkinnedMeshRenderer>();

        if (r != null)
        {
            // Reading renderer.material gives this renderer its own material copy, so the color
            // writes affect only this unit.
            mMaterial = r.material;
            mMaterial.SetColor("_AddColor", Color.black);
        }

        mChangeShaderActive = true;

        mBulletSpawnTransform = FindChildWithTag("BulletSpawnPos");
        mAnimationChangeSpeedBehaviour.mAnimator = mAnimator;

        mColorChangeBehaviour.mOwner = this;
        mColorChangeBehaviour.CleanMaterial();

        if (mMaterial != null)
            mColorChangeBehaviour.AddMaterial(mMaterial);

        mColorChangeBehaviour.StopAllColorChange();

        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(mCreatureType);
        mAdditiveColorVary = entityObject.GetComponent<AdditiveColorVary>();
        if (mAdditiveColorVary != null)
            mAdditiveColorVary.Init(entityObject, RootTransform);

        // Subtracting 1 turns the multiplier into the bonus that GetSpeedRatio adds to its ratio.
        mTeamComboMoveSpeedScale = CreatureParameter.GetInstance().TeamComboMoveSpeedScale;
        mTeamComboMoveSpeedScale -= 1;

        PushBehaviour pushBehaviour = entityObject.GetComponentInChildren<PushBehaviour>();

        if (pushBehaviour != null)
            pushBehaviour.SetOwner(this);

        if(characterController != null)
        {
            // Horizontal offset of the controller center. y is zeroed so
            // GetCharacterControllerPosition stays level with the pivot.
            mCharacterControllerDelta = characterController.center;
            mCharacterControllerDelta.y = 0f;
        }
        // ShowHudHp calls this timer every Update, so Init must run before the first Update.
        hpHudTimer = new Timer();
        hpHudTimer.SetTimer(CreatureParameter.GetInstance().ScreenHpTextInterval, true);
        LastHudHp = 0;
        LastHudMaxHp = 0;
        isDeadLying = false;
        IsInTeamCombo = false;
        IsInvincible = false;
    }
    
    public virtual bool CanPlayChainSkill() { return false; }

    /// <summary>
    /// Objects still parented here are unparented and hidden. Ones moved elsewhere are only dropped
    /// from the list. Queued HUD and critical texts are discarded, the danger flag is cleared and
    /// every skill is cleared, so a reactivated unit starts clean.
    /// </summary>
    public virtual void Deactivate()
    {
        mIsActive = false;
        GameScene.GetInstance().DeactivateGameUnit(this);

        foreach (GameObject go in mAttachList)
        {
            if (go.transform.parent == this.entityTransform)
            {
                go.transform.parent = null;
                go.SetActive(false);
            }
        }
        mAttachList.Clear();
        mHUDTextList.Clear();
        mCriticalAndPassiveList.Clear();

        mIsDangerous = false;

        foreach (ICharacterSkill skill in mSkillList.Values)
        {
            skill.Clear();
        }
    }

    public virtual void Reactivate()
    {
        mIsActive = true;
    }

    public override void Destory()
    {
        // Empties enemy registrations and drops the target so they are no longer referenced after
        // destruction.
        base.Destory();
        mCheckHitTimers.Clear();
        mTempGameUnitList.Clear();
        mTarget = null;
    }

    public EActState GetActState()
    {
        return mActState;
    }

    public void SetActState(EActState state)
    {
        mActState = state;
    }

    public EActState NextActState { get { return mNextActState; } set { mNextActState = value; } }

    public bool IsHelpAttackState()
    {
        return mActState == EActState.HELP_ATTACK ||
            mActState == EActState.HELP_ATTACK_POSITION;
    }

    public bool IsSkillAttackState()
    {
        return mActState == EActState.SKILL_ATTACK ||
            mActState == EActState.SKILL_ATTACK_POSITION;
    }

    public bool isToHelpAttackState()
    {
        return mActState == EActState.TO_HELP_ATTACK ||
            mActState == EActState.TO_HELP_ATTACK_POSITION;
    }
    
    /// <summary>
    /// Uses the tagged spawn point found in Init, or 1.5 units above the pivot when there is none.
    /// </summary>
    public virtual Vector3 GetBulletPosition()
    {
        if (mBulletSpawnTransform != null)
        {
            return mBulletSpawnTransform.position;
        }
        Vector3 p = entityObject.transform.position;
        p.y += 1.5f;
        return p;
    }
    
    public virtual Vector3 GetBulletHitPosition()
    {
        Vector3 p = entityObject.transform.position;
        p.y += 1.5f;
        return p;
    }

    /// <summary>
    /// Animation time is sampled first, so sound events and skills in this frame see the fresh
    /// sample. A target that has left the playing state is dropped. While a push is active, the
    /// push velocity is added each frame until mPushTime seconds have passed.
    /// </summary>
    public virtual void Update()
    {
        UpdateCurrentAnimTime();
        UpdateSound();
        if (mTarget != null && !mTarget.InPlayingState())
        {
            mTarget = null;
        }
        mBuffController.Update();
        mAnimationChangeSpeedBehaviour.Update();
        mColorChangeBehaviour.Update();

        foreach (ICharacterSkill skill in mSkillList.Values)
        {
            skill.Update();
        }

        ShowHUDText();

        if (mPushStateActive)
        {
            if (Time.time - mPushStartTime > mPushTime)
            {
                mPushStateActive = false;
            }
            else
            {
                SimpleMove(mPushDirection);
            }
        }

        ShowHudHp();

        if(mPassiveSkillManager != null)
            mPassiveSkillManager.Update();
    }
    protected virtual bool ShouldDoRangeCheck()
    {
        return true;
    }

    public virtual void FixedUpdate()
    {
        UpdateImpact();
    }

    /// <summary>
    /// Uses the same squared-magnitude threshold of 0.04 as the impact update, so it agrees with
    /// when knockback stops.
    /// </summary>
    public bool IsNoExternalForce()
    {
        return mImpact.sqrMagnitude < 0.04f;
    }

    /// <summary>
    /// Runs after every Update has added its movement, so the controller moves once per frame with
    /// the combined delta.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (IsActive)
            UpdateCharacterControllerMove();

        if (mPassiveSkillManager != null)
            mPassiveSkillManager.LateUpdate();
    }

    /// <summary>
    /// Raises the level one step at a time while Experience meets the requirement for the next
    /// level, up to 25. With 500 experience and requirements of 100 for level 2 and 600 for level
    /// 3, it stops at 2. Experience is compared, not spent.
    /// </summary>
    public virtual void Upgrade()
    {
        while (Level < 25)
        {
            float needExperience = GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Level + 1);
            if (this.Experience >= needExperience)
                Level++;
            else
                break;
        }
    }

    public virtual void SetPhysicsEnable(bool enable)
    {
    }

    public virtual void SetShadowEnable(bool enable)
    {
    }

    public virtual void CastSkill(EActState actState = EActState.NONE)
    {
    }

    /// <summary>
    /// Returns 0 without a CharacterController or while halted. Otherwise it starts from 1,
    /// subtracts the slow ratio and adds the team-combo bonus: a slow of 0.3 with a bonus of 0.5
    /// gives 1.2. The controller test uses Unity's implicit bool conversion.
    /// </summary>
    public virtual float GetSpeedRatio()
    {
        float ratio = 1f;
        if (characterController && mBuffController.GetBuff(EBuffType.Halt) == null)
        {
            if (mBuffController.GetBuff(EBuffType.SlowMove) != null)
            {
                SlowMoveDebuff slowMove = (SlowMoveDebuff)mBuffController.CurrentBuff;
                ratio -= slowMove.SlowRatio;
            }
            if (IsInTeamCombo)
            {
                ratio += mTeamComboMoveSpeedScale;
            }
        }
        else
        {
            ratio = 0f;
        }
        return ratio;
    }

    /// <summary>
    /// The heal sound always plays. In multiplayer only a local player or assistant sends a
    /// request, with the heal truncated to short, and nothing changes locally. Offline the heal is
    /// truncated to int: a positive amount is added to the pending HUD heal for players and
    /// assistants and applied through ChangeHp, which clamps to MaxHp. Any buffs are then added.
    /// </summary>
    public virtual void OnHeal(GameUnit caster, float heal, BuffInfo[] buffs = null)
    {
        PlaySound(ESoundName.sound_heal);
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            if (IsLocal())
            {
                if (GameUnitType == EGameUnitType.PLAYER || GameUnitType == EGameUnitType.ASSISTANT)
                {
                    PlayerOnHealRequest request = new PlayerOnHealRequest(caster, this, (short)heal, buffs);
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
        else
        {
            int increaseHp = (int)heal;
            if (increaseHp > 0)
            {
                if (GameUnitType == EGameUnitType.ASSISTANT || GameUnitType == EGameUnitType.PLAYER)
                    hpIncreaseHud += increaseHp;
                ChangeHp(increaseHp);
            }
            if (buffs != null)
            {
                foreach (BuffInfo buff in buffs)
                {
                    mBuffController.AddBuff(buff, caster);
                }
            }
        }
    }

    /// <summary>
    /// Applies a remote heal result. The given hp overwrites Hp directly, with no clamping. A
    /// positive amount is added to the pending HUD heal for any local unit, whatever its type.
    /// </summary>
    public virtual void ReplicateOnHeal(GameUnit caster, short addedHp, BuffInfo[] buffs, int hp)
    {
        if (addedHp > 0 && IsLocal())
        {
            hpIncreaseHud += addedHp;
        }
        if (buffs != null)
        {
            foreach (BuffInfo buff in buffs)
            {
                mBuffController.AddBuff(buff, caster);
            }
        }
        Hp = hp;
    }

    /// <summary>
    /// Damage is the raw damage when defense is ignored or the hit is poison. Otherwise it is
    /// damage minus defense times the world coefficient, with defense reduced by a ReduceDefense
    /// buff. Example: 100 - 40 * 0.5 = 80. A crit times 1.5 gives 120. A shield of 0.2 and a
    /// passive decrease of 0.1 give a rate of 0.7, which gives 84 before equipment. The result is
    /// at least 1 and truncated to int.
    /// </summary>
    public int CalculateDecreaseHP(GameUnit attacker, DamageProperty dp)
    {
        float damage = 0;
        if ((dp.GetBuff(EBuffType.IgnoreDefense) && GetParam(EParamName.IGNORE_DEFENSE) > 0) || dp.skillType == ESkillType.Poison)
        {
            damage = dp.damage;
        }
        else if (mBuffController.GetBuff(EBuffType.ReduceDefense) != null)
        {
            ReduceDefenseBuff reduceDefense = (ReduceDefenseBuff)mBuffController.CurrentBuff;
            damage = dp.damage - DefensePower * GameWorld.GetInstance().GetDefenseCoefficient() * (1f - reduceDefense.ReduceDefense);
        }
        else
        {
            damage = dp.damage - DefensePower * GameWorld.GetInstance().GetDefenseCoefficient();
        }

        if (dp.IsCritical)
            damage *= dp.CriticalDamage;

        float damageRate = 1f;
        if (mBuffController.GetBuff(EBuffType.Shield) != null)
        {
            ShieldBuff shield = (ShieldBuff)mBuffController.CurrentBuff;
            damageRate -= shield.Defense;
        }
        if (mPassiveSkillManager != null)
        {
            damageRate -= mPassiveSkillManager.GetDamageDecreaseRate(dp.skillType);
        }
        if (attacker != null && attacker.mPassiveSkillManager != null)
        {
            damageRate += attacker.mPassiveSkillManager.GetDamageIncreaseRate(dp.skillType);
            // Both passive triggers get the damage before the rate is applied, and they fire on
            // every call, so calling this method has side effects as well as returning a number.
            attacker.mPassiveSkillManager.ActiveAfterAttack(damage);
        }
        if (mPassiveSkillManager != null && attacker != null)
        {
            mPassiveSkillManager.ActiveAfterOnHit(attacker, damage);
        }
        // Equipment gets the current rate and returns a factor that multiplies it.
        damageRate *= mEquipments.EquipmentDecreaseHp(damageRate, dp);
        damage *= damageRate;

        // Static damage replaces everything worked out above; only the minimum of 1 still applies.
        if (dp.IsStaticDamage)
            damage = dp.damage;

        damage = damage < 1f ? 1f : damage;
        return (int)damage;
    }

    protected void PlayHitVFX(GameUnit attacker, DamageProperty dp)
    {
        // The previous hit effect is always removed first. The skill types in the empty branches
        // below create none.
        if (HitObject != null)
            VFXManager.GetInstance().DeleteObject(HitObject);

        if (dp.skillType == ESkillType.RapidCannon || dp.skillType == ESkillType.VenomSpray || dp.skillType == ESkillType.DeathImpact
            || dp.skillType == ESkillType.FrozenDamage || dp.skillType == ESkillType.DevilCurse)
        {
        }
        else if (dp.skillType == ESkillType.Infect || dp.skillType == ESkillType.CrazyRush || dp.IsCreatureSkill())
        {
            HitObject = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_CritHit_001", headTransform, Vector3.zero, -GetTransform().forward, 0.5f, true);
        }
        else if (dp.skillType == ESkillType.FireBurn || dp.skillType == ESkillType.Poison)
        {
        }
        else if (dp.skillType == ESkillType.CreatureRangeAttack3)
        {
            HitObject = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_Hit_001", headTransform, Vector3.zero, -GetTransform().forward, 0.5f, true);
            // The extra arrow effect is not stored in HitObject, so the next hit does not delete
            // it.
            if (attacker != null && attacker.mCreatureType == ECreatureType.ARCHER_ZOMBIE)
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Arrow_Uppercut02", GetTransform(), Vector3.zero, GetTransform().forward, 0.5f, false);
        }
        else
        {
            HitObject = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_Hit_001", headTransform, Vector3.zero, -GetTransform().forward, 0.5f, true);
        }
    }

    private void SendHitMessage(GameUnit caster, DamageProperty dp)
    {
        // Tells the attacker that it hit this unit, at the damage's hit point. Skipped when there
        // is no attacker.
        if (caster != null)
        {
            HitTargetInfo info = new HitTargetInfo();
            info.Position = dp.GetHitPoint();
            caster.OnHitTarget(this, dp.skillType, info);
        }
    }

    /// <summary>
    /// In multiplayer the hit becomes a request and nothing is applied locally. Offline OnHit
    /// applies it at once.
    /// </summary>
    public void OnGeneralHit(GameUnit attacker, DamageProperty dp)
    {
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            PlayerHitPlayerRequest.SendRequest(attacker, this, dp);
        else
            OnHit(attacker, dp);
    }
    
    protected EPushForceDecay mImpactDecaysType;
    /// <summary>
    /// A rigidbody gets the force at once as an impulse. A CharacterController unit stores it
    /// scaled by the friction parameter instead. For linear decay the speed is the magnitude over
    /// the time: magnitude 6 over 0.5 seconds decays at 12 per second. Lerp decay ignores time, and
    /// units with neither component are not pushed.
    /// </summary>
    public void AddImpact(EPushForceDecay type, Vector3 hitForce, float time)
    {
        if (rigidbody)
        {
            rigidbody.AddForce(hitForce, ForceMode.Impulse);
        }
        else if (characterController)
        {
            mImpactDecaysType = type;
            mImpact = hitForce * GetFriction();
            mImpactDecayTime = time;
            if (mImpactDecaysType == EPushForceDecay.Linear)
                mImpactDecaySpeed = mImpact.magnitude / mImpactDecayTime;
        }
    }

    private void SetImpact(Vector3 hitForce)
    {
        if (rigidbody)
        {
            rigidbody.AddForce(hitForce, ForceMode.Impulse);
        }
        else if (characterController)
        {
            mImpact = hitForce;
        }
    }
    
    protected virtual void ShowBloodBar()
    {
    }
    
    /// <summary>
    /// Reports a hit to be replicated without changing Hp; the given decrease is only recorded. The
    /// returned byte is 0 for no state change, 1 stun, 2 floating and 3 hit, the codes
    /// ReplicateOnHit reads. Knockback uses AddImpact here, so friction applies.
    /// </summary>
    public virtual byte OnHitNetwork(GameUnit unit, DamageProperty dp, int decreaseHP)
    {
        SendHitMessage(unit, dp);

        ShowBloodBar();

        mDecreaseHP = decreaseHP;
        ComboManager.sGetInstance().IncreaseValue(this, unit, dp);
        mChangeShaderActive = false;
        AddImpact(dp.PushDecayType, dp.hitForce, dp.PushDecayTime);
        if (dp.IsPlayer())
        {
            mIsHitByPlayer = true;
        }
        byte stateId = 0;
        if (InPlayingState())
        {
            if (OnHpChange()) {
            }
            else if (dp.GetBuff(EBuffType.Stun) && GetParam(EParamName.STUN) > 0 && CanChangeToStunState(dp) && !mEquipments.ImmuneDebuff())
            {
                // The cast runs only after the type check has confirmed PLAYER, through
                // short-circuit evaluation.
                if (GameUnitType == EGameUnitType.PLAYER && (((Player)this).IsFlagMode() && (unit==null || unit.GameUnitType != EGameUnitType.BOMB)))
                    mStunTime = CreatureParameter.GetInstance().MultiPlayerSpecialEffectDuration;
                else
                    mStunTime = dp.Debuff.Parameter1;

                StartStun();
                stateId = 1;
            }
            else if (dp.IsFloatingAttack && CanChangeToFloatingState(dp))
            {
                StartBeFloatingHit();
                stateId = 2;
            }
            else if (CanChangeToHitState(dp))
            {
                StartBeHit();
                stateId = 3;
            }
            else
            {
                OnHitWithoutChangeState(dp);
            }
            
            mBuffController.HandleNormalDebuff(dp, unit);
        }
        PlayHitVFX(unit, dp);
        return stateId;
    }

    /// <summary>
    /// Applies a hit offline. Damage is worked out, shown, subtracted and pushed, then the unit
    /// dies or reacts, and the hit effect plays last. The reaction checks need the new Hp, so the
    /// subtraction must come first.
    /// </summary>
    public virtual void OnHit(GameUnit attacker, DamageProperty dp)
    {
        SendHitMessage(attacker, dp);

        int hp_change_abs = CalculateDecreaseHP(attacker, dp);
        
        if (GameApp.GetInstance().GetGameMode().IsSingle() && attacker != null) 
        { 
            if(attacker.GameUnitType == EGameUnitType.ASSISTANT || attacker.GameUnitType == EGameUnitType.PLAYER)
            {
                // buff gouming: attack improve
                if (GameWorld.GetInstance().IsHaveBuff(EBuffDrugType.ATTACK))
                {
                    // The attack drug buff adds a truncated share: 84 with a ratio of 0.2 gives 84
                    // + 16 = 100.
                    hp_change_abs += (int)(hp_change_abs * CreatureParameter.GetInstance().BuffIncreaseRatioAttack);
                }
            }
        }

        if(dp.IsCritical)
        {
            // Crits on enemies go to the batched critical display. Crits on other unit types show
            // no number.
            if (GameUnitType == EGameUnitType.ENEMY)
            {
                AddCriticalOrPassive(hp_change_abs);
            }
        }else{
            if (hp_change_abs > 0)
            {
                if (GameUnitType == EGameUnitType.ASSISTANT || GameUnitType == EGameUnitType.PLAYER)
                    AddHUDText("-" + hp_change_abs, HUDManager.EScreen2DText.RED);
                else
                    AddHUDText("-" + hp_change_abs, HUDManager.EScreen2DText.WHITE);
            }
        }
        
        ChangeHp(-hp_change_abs);
        mDecreaseHP = hp_change_abs;
        ComboManager.sGetInstance().IncreaseValue(this, attacker, dp);
        AddImpact(dp.PushDecayType, dp.hitForce, dp.PushDecayTime);
        if (dp.IsPlayer())
        {
            mIsHitByPlayer = true;
        }

        // With TeamStruggleSkill the passive replaces death and the attacker gets no kill
        // callback. Otherwise StartDead runs and a playing attacker is credited.
        if (Hp <= 0)
        {
            if(mPassiveSkillManager != null){
                if (mPassiveSkillManager.IsExist(ESkillType.TeamStruggleSkill)){
                    mPassiveSkillManager.ActiveAfterDead();
                }else{
                    StartDead();
                    if (attacker != null && attacker.InPlayingState())
                        attacker.OnKilledTarget(this, dp.skillType);
                }
            }else{
                StartDead();
                if (attacker != null && attacker.InPlayingState())
                    attacker.OnKilledTarget(this, dp.skillType);
            }
        }

        if (!InPlayingState())
        {
            // Each enemy's OnKill runs with this unit once it has left the playing state.
            foreach (GameUnit unit in this.mCheckHitTimers.Keys)
            {
                unit.OnKill(this);
            }
        }
        else
        {
            // A frozen unit starts no reaction, but HandleNormalDebuff still runs below.
            if (mBuffController.GetBuff(EBuffType.Frozen) != null)
            {
            }
            else if (OnHpChange())
            {

            }
            else if (dp.GetBuff(EBuffType.Stun) && GetParam(EParamName.STUN) > 0 && CanChangeToStunState(dp) && !mEquipments.ImmuneDebuff())
            {
                // The stun time is scaled by the unit's STUN parameter: a 2 second debuff with a
                // parameter of 0.5 lasts 1 second.
                mStunTime = dp.Debuff.Parameter1 * GetParam(EParamName.STUN);
                StartStun();
            }
            else if (CanContinueToFloatingState(dp) || (dp.IsFloatingAttack && CanChangeToFloatingState(dp))) {
                StartBeFloatingHit();
            }else if (CanChangeToHitState(dp))
                StartBeHit();
            else
            {
                OnHitWithoutChangeState(dp);
            }

            mBuffController.HandleNormalDebuff(dp, attacker);
        }

        PlayHitVFX(attacker, dp);
    }

    public virtual void OnHitWithoutChangeState(DamageProperty dp)
    {
    }

    public virtual void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
    }

    public virtual void OnKilledTarget(GameUnit target, ESkillType skillType)
    {
    }

    public virtual void OnDead()
    {

    }

    public virtual void OnKnocked(float speed)
    {
        
    }

    public virtual bool OnHpChange()
    {
        return false;
    }

    protected virtual void IncreaseChainValue(float damage)
    {
    }

    public virtual void OnFocusAttack(GameUnit target)
    {
    }

    public virtual void OnKill(GameUnit unit)
    {
        VFXManager.GetInstance().DeleteObject(HitObject);
    }

    public virtual GameUnit GetTarget(bool force = false)
    {
        return null;
    }

    public virtual bool CanChangeToHitState(DamageProperty dp)
    {
        return false;
    }

    public virtual bool CanChangeToFloatingState(DamageProperty dp)
    {
        return false;
    }

    public virtual bool CanChangeToStunState(DamageProperty dp)
    {
        return false;
    }

    public virtual bool CanChangeToFrozenState(DamageProperty dp)
    {
        return false;
    }

    /// <summary>
    /// Defaults to true for normal attacks and skills. OnHit therefore prefers the floating
    /// reaction for them over CanChangeToHitState unless a subclass overrides this.
    /// </summary>
    public virtual bool CanContinueToFloatingState(DamageProperty dp)
    {
        return dp.IsNormalAttack() || dp.IsSkill();
    }

    public void StartChangeColor(EMainColorChange colorChange)
    {
        mColorChangeBehaviour.StartChangeColor(colorChange);
    }

    public void StopChangeColor(EMainColorChange colorChange)
    {
        mColorChangeBehaviour.StopChangeColor(colorChange);
    }

    public void ChangeOutLineColor(Color color)
    {
        if (mMaterial != null)
        {
            mMaterial.SetColor("_OutlineColor", color);
        }
    }

    /// <summary>
    /// Picks the nearest enemy from the last-hit list by squared distance among those still playing
    /// and hittable. Returns null when none qualifies.
    /// </summary>
    public GameUnit GetLastHitEnemy()
    {
        GameUnit unit = null;
        float range = float.MaxValue;
        foreach (GameUnit u in mLastHitEnemyList)
        {
            if (u.InPlayingState())
            {
                float distance = Vector3.SqrMagnitude(this.GetPosition() - u.GetPosition());
                if (distance < range)
                {
                    if (u.InPlayingState())
                    {
                        if (u.isCanBeHit)
                        {
                            unit = u;
                            range = distance;
                        }
                    }
                }
            }
        }
        return unit;

    }

    /// <summary>
    /// Effects belonging to the current state. ClearState deletes each one through VFXManager and
    /// empties the list.
    /// </summary>
    private List<GameObject> mStateVFXObjectList = new List<GameObject>();
    public void AddVFXObject(GameObject gameObject)
    {
        mStateVFXObjectList.Add(gameObject);
    }
    public void ClearState()
    {
        foreach (GameObject go in mStateVFXObjectList)
        {
            VFXManager.GetInstance().DeleteObject(go);
        }
        mStateVFXObjectList.Clear();
    }
    public virtual bool HandleMessage(EConditionMessage message)
    {
        return false;
    }

    /// <summary>
    /// On first use it builds five factors with ratio 0.5: 0.03125, 0.0625, 0.125, 0.25 and 0.5.
    /// The count starts at the last one, so the next five movement updates replace the delta with
    /// 0.5, 0.25, 0.125, 0.0625 and 0.03125 of differ, about 0.97 of it in total.
    /// </summary>
    public void SetRemoteMotionFeedback(Vector3 differ)
    {
        if (sMotionPercents == null)
        {
            float rate = 0.5f;
            int num = 5;
            sMotionPercents = new float[num];
            sMotionPercents[sMotionPercents.Length - 1] = rate;
            for (int i = sMotionPercents.Length - 2; i >= 0; --i)
            {
                sMotionPercents[i] = sMotionPercents[i + 1] * rate;
            }
        }
        mRemoteFeedbackCount = sMotionPercents.Length - 1;
        mMotionFeedback = differ;
    }

	protected Vector3 mTargetPos;
	
	public GameUnit Target {
		get { return mTarget; }
        set{ mTarget = value; }
	}
	
	public Vector3 TargetPosition {
		get { return mTargetPos; }
        set{ mTargetPos = value; }
	}
	
	public Vector3 GetCharacterControllerPosition()
	{
		// World point of the controller center at pivot height, using the offset stored in Init.
		return entityTransform.TransformPoint(mCharacterControllerDelta);
	}
	
	/// <summary>
	/// Bottom of the controller capsule. When the height exceeds two radii, it subtracts half the
	/// height from the center. Otherwise the capsule is effectively a sphere and the radius is
	/// subtracted. TransformDirection rotates the center but does not scale it. Without a
	/// controller it returns the pivot.
	/// </summary>
	public Vector3 GetRealPosition()
	{
		if (characterController != null)
		{
			if (characterController.height > characterController.radius * 2f)
			{
				return entityTransform.position + entityTransform.TransformDirection(characterController.center) - new Vector3(0, characterController.height / 2, 0);
			}
			return entityTransform.position + entityTransform.TransformDirection(characterController.center) - new Vector3(0, characterController.radius, 0);
		}
		
		return GetPosition();
	}

	/// <summary>
	/// The target is flattened to this unit's height. The look point lies 0.5 units beyond the
	/// target along the line from this unit. A target at the unit's own position gives a zero
	/// direction, so the look point equals the target.
	/// </summary>
	public void SetTargetPosition(Vector3 pos)
	{
		mTargetPos = pos;
		mTargetPos.y = entityTransform.position.y;
		this.TargetLookPosition = (mTargetPos - this.entityTransform.position).normalized * 0.5f + mTargetPos;
	}

    public virtual bool InPlayingState()
    {
        return false;
    }

    protected string mDisplayName;

    public void SetDisplayName(string name)
    {
        mDisplayName = name;
    }

    public string GetDisplayName()
	{
		return mDisplayName;
	}

	public Collider GetCollider()
	{
		return collider;
	}

	public CharacterController GetCharacterController()
	{
		return characterController;
	}

	public Vector3 GetCharacterControllerCenter()
	{
		return characterControllerCenter;
	}

    /// <summary>
    /// While the impact is above the threshold, 2 * mImpact plus gravity is added, and gravity
    /// applies regardless of mIsUseGravity. Linear decay happens here and Lerp decay in
    /// UpdateImpact. A pending remote correction replaces the whole delta gathered so far. Move
    /// runs only above a squared length of 0.001. The delta is always cleared afterwards.
    /// </summary>
    public void UpdateCharacterControllerMove()
    {
		if(mImpact.sqrMagnitude > 0.04)
		{
			mMoveDelta += (2 * mImpact + Gravity) * Time.deltaTime;
			
			if (mImpactDecaysType == EPushForceDecay.Linear)
			{
				mImpact = Vector3.MoveTowards(mImpact, Vector3.zero, mImpactDecaySpeed * Time.deltaTime);
			}
		}
        else if (mIsUseGravity)
        {
            // Needs a CharacterController, like the Move call below.
            if (!characterController.isGrounded)
                mMoveDelta += Gravity * Time.deltaTime;
        }

        if (mRemoteFeedbackCount >= 0)
        {
            mMoveDelta = sMotionPercents[mRemoteFeedbackCount] * mMotionFeedback;
            mRemoteFeedbackCount--;
        }
        
        if (Time.time - beHitTime < hitMoveDuration)
        {
            mMoveDelta += hitSpeed * Time.deltaTime;
        }

        if (mMoveDelta.sqrMagnitude > 0.001f)
        {
            characterController.Move(mMoveDelta);
        }
        mMoveDelta = Vector3.zero;
    }

	public float GetCharacterControllerRadius()
	{
		return characterController == null ? 0 : characterController.radius;
	}

    public float DistanceTo(GameUnit target)
    {
        // Distance from this pivot to the target's controller surface. It is negative when this
        // pivot is inside the target's radius.
        return (entityTransform.position - target.GetCharacterControllerPosition()).magnitude - target.GetCharacterControllerRadius();
    }
	
	/// <summary>
	/// Squares the surface distance, so a negative distance inside the radius gives the same value
	/// as the equal distance outside.
	/// </summary>
	public float DistanceToSqr(GameUnit target)
	{
		Vector3 dif = entityTransform.position - target.GetCharacterControllerPosition();
		float dist = dif.magnitude - target.GetCharacterControllerRadius();
		return dist * dist;
	}

    // combo attack, etc.
    public virtual void OnStartComboAttack()
    {
        SetComboColor(true);
    }

    public virtual void EndComboAttack()
    {
        SetComboColor(false);
    }

    public void SetComboColor(bool enable)
    {
        if (mAdditiveColorVary != null)
        {
            if (enable) mAdditiveColorVary.StartBright();
            else mAdditiveColorVary.EndBright();
        }
    }

    public void SetChainColor(bool enable)
    {
        if (mAdditiveColorVary != null)
        {
            if (enable) mAdditiveColorVary.StartChain();
            else mAdditiveColorVary.EndChain();
        }
    }
	
	public virtual void TurnAround(Vector3 direction, float maxRadiansDelta)
	{
		Vector3 v = Vector3.RotateTowards(this.entityTransform.forward, direction.normalized, maxRadiansDelta, 1.0f);
        entityTransform.LookAt(entityTransform.position + v);
	}

	/// <summary>
	/// Searches the enemies within radius for the nearest hittable one inside a cone, where the dot
	/// product with the direction must be at least cos (0.5 allows 60 degrees). The result is
	/// stored in mTarget. When no enemy is in range it returns null and leaves mTarget unchanged.
	/// </summary>
	public GameUnit FindTarget(Vector3 direction, float radius, float cos)
	{
		List<GameUnit> enemiesInRange = GetPotentialEnemiesByDistance(radius);

		if (enemiesInRange.Count > 0)
		{
			float minDistance = 9999;
			mTarget = null;
			foreach (GameUnit u in enemiesInRange)
			{
				if (u.isCanBeHit)
				{
					Vector3 dif = u.GetPosition() - this.entityTransform.position;
					float distance = Vector3.Magnitude(dif);
					float clampCos = Vector3.Dot(direction.normalized, dif.normalized);
					
					if (clampCos >= cos && distance <= minDistance)
					{
						mTarget = u;
						minDistance = distance;
					}
				}
			}

			return mTarget;
		}
		return null;
	}

	/// <summary>
	/// The direction is not normalized, so its length scales the speed. A ratio of 0, such as while
	/// halted, adds nothing.
	/// </summary>
	public void Move(Vector3 direction)
	{
		float moveSpeed = GetSpeedRatio() * this.MoveSpeed;

        if (moveSpeed > 0)
        {
			mMoveDelta += direction * moveSpeed * Time.deltaTime;
        }
    }

	public void SimpleMove(Vector3 speed)
	{
		// speed is a velocity. It is scaled by the speed ratio and this frame's deltaTime and
		// added to the pending delta.
		mMoveDelta += speed * GetSpeedRatio() * Time.deltaTime;
	}

    /// <summary>
    /// The step is taken toward the full 3D target, but the unit turns toward the flattened point.
    /// It turns only when the step is longer than 0.1 units.
    /// </summary>
    public void MoveToward(Vector3 targetPos)
    {
        Vector3 targetPos2 = targetPos;
        targetPos2.y = this.entityTransform.position.y;

		float moveSpeed = MoveSpeed * GetSpeedRatio();
        Vector3 destinationpos = Vector3.MoveTowards(GetPosition(), targetPos, moveSpeed * Time.deltaTime);//每帧的移动
        Vector3 add = destinationpos - GetPosition();       //今帧应该移动的距离

		mMoveDelta += add;

        if (add.sqrMagnitude > 0.01)
        {
            entityTransform.LookAt(targetPos2);
        }
    }
	
	public void MoveToward(Vector3 targetPos, float speed)
	{
		// Same step as the other MoveToward overload but with a caller-given speed, and without
		// turning.
		speed *= GetSpeedRatio();
		Vector3 destinationpos = Vector3.MoveTowards(GetPosition(), targetPos, speed * Time.deltaTime);//每帧的移动
		Vector3 add = destinationpos - GetPosition();       //今帧应该移动的距离
		
		mMoveDelta += add;
	}

    /// <summary>
    /// Flattens the target and ignores the speed ratio, so halts and slows do not stop this
    /// movement.
    /// </summary>
    public void MoveTowardIgnoreSpeedRatio(Vector3 targetPos, float speed)
    {
        targetPos.y = GetPosition().y;
        Vector3 destinationpos = Vector3.MoveTowards(GetPosition(), targetPos, speed * Time.deltaTime);//每帧的移动
        Vector3 add = destinationpos - GetPosition();       //今帧应该移动的距离

        mMoveDelta += add;
    }
	
    public void MoveTowardWithoutChangeOrientation(Vector3 targetPos)
    {
		
		float moveSpeed = MoveSpeed * GetSpeedRatio();
        Vector3 destinationpos = Vector3.MoveTowards(GetPosition(), targetPos, moveSpeed * Time.deltaTime);//每帧的移动
        Vector3 add = destinationpos - GetPosition();       //今帧应该移动的距离
		
		mMoveDelta += add;
    }
	
	/// <summary>
	/// Flattens the target to the unit's height, so the step and the turn stay horizontal.
	/// </summary>
	public void MoveTowardHorizontal(Vector3 targetPos)
	{
		targetPos.y = GetPosition().y;
		
		float moveSpeed = MoveSpeed * GetSpeedRatio();
		Vector3 destinationpos = Vector3.MoveTowards(GetPosition(), targetPos, moveSpeed * Time.deltaTime);//每帧的移动
		Vector3 add = destinationpos - GetPosition();       //今帧应该移动的距离
		
		mMoveDelta += add;
		
		if (add.sqrMagnitude > 0.01)
		{
			entityTransform.LookAt(targetPos);
		}
	}
	
	public void TeleportTo(Vector3 targetPos)
	{
		// Goes through the CharacterController's Move in LateUpdate, so collisions can cut the
		// teleport short. The movement helpers and forces added in the same frame are applied with
		// it.
		mMoveDelta += targetPos - GetPosition();
	}

	public void Attach(GameObject gameObject)
	{
        // Attaching an object already in the list is ignored.
        if (!mAttachList.Contains(gameObject))
        {
            mAttachList.Add(gameObject);
            gameObject.transform.parent = entityTransform;
        }
	}
	
	public void Dettach(GameObject gameObject)
	{
        if (mAttachList.Contains(gameObject))
        {
            mAttachList.Remove(gameObject);
            gameObject.transform.parent = null;
        }
	}

    /// <summary>
    /// Entering a combo plays a 3 second effect and speeds animation by the team-combo scale.
    /// Leaving restores speed 1. IsInTeamCombo also makes the unit unhittable and changes its speed
    /// ratio and outgoing damage.
    /// </summary>
    public void SetTeamCombo(bool enable)
    {
        SetChainColor(enable);

        IsInTeamCombo = enable;
        if (enable)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_teamcombo", GetTransform(), Vector3.zero, GetTransform().forward, 3, true);
            mAnimationChangeSpeedBehaviour.ChangeSpeed(CreatureParameter.GetInstance().TeamComboAnimationScale);
        }
        else
        {
            mAnimationChangeSpeedBehaviour.ChangeSpeed(1);
        }
    }

    public virtual bool IsDead()
    {
        return false;
    }

	public virtual void OnHelpAttackEnd()
	{
		SetActState(EActState.NORMAL);
		EndComboAttack();
		this.mHelpAttackTarget = null;
	}

    public bool IsCurrentCombo()
    {
        return GameUnit.CurrentComboGameUnit == this;
    }

    /// <summary>
    /// Unsorted, and the distance test is strict. Only playing, hittable enemies count. Returns the
    /// shared buffer.
    /// </summary>
    public List<GameUnit> GetPotentialEnemiesByDistance(float distance)
    {
        mTempGameUnitList.Clear();
        foreach (GameUnit enemy in mCheckHitTimers.Keys)
        {
            if (enemy.InPlayingState() && enemy.isCanBeHit)
            {
                float enemyDistance = Vector3.Distance(enemy.GetPosition(), GetPosition());
                if (enemyDistance < distance)
                    mTempGameUnitList.Add(enemy);
            }
        }
        return mTempGameUnitList;
    }

    /// <summary>
    /// Also writes each match's TargetDistance and sorts the buffer nearest first.
    /// </summary>
    public virtual List<GameUnit> GetPotentialEnemiesByDistance(Vector3 position, float distance)
    {
        mTempGameUnitList.Clear();
        foreach (GameUnit enemy in mCheckHitTimers.Keys)
        {
            if (enemy.InPlayingState() && enemy.isCanBeHit)
            {
                float enemyDistance = Vector3.Distance(enemy.GetPosition(), position);
                if (enemyDistance < distance)
                {
                    enemy.TargetDistance = enemyDistance;
                    mTempGameUnitList.Add(enemy);
                }
            }
        }
        mTempGameUnitList.Sort(SortCompare);
        return mTempGameUnitList;
    }

    public virtual List<GameUnit> GetAllPotentialEnemies()
    {
        mTempGameUnitList.Clear();
        foreach (GameUnit enemy in mCheckHitTimers.Keys)
        {
            if (enemy.InPlayingState() && enemy.isCanBeHit)
                mTempGameUnitList.Add(enemy);
        }
        return mTempGameUnitList;
    }

    public virtual List<GameUnit> GetFriendsByDistance(float distance)
    {
        return null;
    }

    public bool ShouldDoCheck(Vector2 range)
    {
        // True while the current animation time lies inside the inclusive window from range.x to
        // range.y.
        return CurrentAnimTime >= range.x && CurrentAnimTime <= range.y;
    }

    /// <summary>
    /// Gives a horizontal unit vector for the skill's push direction. Any other push direction
    /// stays zero, and normalizing zero gives zero.
    /// </summary>
    protected Vector3 GetHitDirection(GameUnit target, ICharacterSkill skill)
    {
        Vector3 direction = Vector3.zero;
        if (entityObject != null)
        {
            if (skill.PushDirection == EPushDirection.Forward)
                direction = entityTransform.forward;
            else if (skill.PushDirection == EPushDirection.Dispersion)
                direction = target.GetPosition() - GetPosition();
            else if (skill.PushDirection == EPushDirection.TowardSkill)
                direction = skill.GetHitDirection(target);

            direction.y = 0;
            direction = Vector3.Normalize(direction);
        }
        return direction;
    }

    /// <summary>
    /// Fills the DamageProperty from DamageProperty.ShareProperty with this attack's values. Damage
    /// is AttackPower times the skill reinforcement, at least 0. Push force is the horizontal
    /// direction times the skill's force, or zero without an object.
    /// </summary>
    public virtual DamageProperty MakeDamageToEnemy(GameUnit target, ICharacterSkill skill)
    {
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.IsStaticDamage = false;
        dp.damage = AttackPower * skill.GetAttackReinforce();
        if (dp.damage < 0)
            dp.damage = 0;

        Vector3 pushDirection = Vector3.zero;
        if (entityObject != null)
        {
            if (skill.PushDirection == EPushDirection.Forward)
                pushDirection = entityTransform.forward;
            else if (skill.PushDirection == EPushDirection.Dispersion)
                pushDirection = target.GetPosition() - GetPosition();
            else if (skill.PushDirection == EPushDirection.TowardSkill)
                pushDirection = skill.GetHitDirection(target);

            dp.PushDecayType = skill.PushDecayType;
            pushDirection.y = 0;
            dp.hitForce = Vector3.Normalize(pushDirection) * skill.PushForce;
            dp.PushDecayTime = skill.PushDecayTime;
        }
        else
        {
            dp.hitForce = Vector3.zero;
        }

        dp.skillType = skill.GetSkillType();
        dp.debuffs = skill.GetBuffInfos();
        dp.IsFloatingAttack = skill.IsFloatingAttack;

        // Only creature normal attacks can crit. Random.value ≤ CritProbability, so 0.25 crits
        // about a quarter of the time. The multiplier comes from the passive manager when present
        // and is otherwise 1.5.
        if (dp.IsCreatureNormalAttack() && UnityEngine.Random.value <= CritProbability)
        {
            if (mPassiveSkillManager != null)
            {
                mPassiveSkillManager.ActiveAfterCritical();
                dp.CriticalDamage = mPassiveSkillManager.criticalMultiAttack;
            }
            else
            {
                dp.CriticalDamage = 1.5f;
            }
            dp.IsCritical = true;
        }
        else
        {
            dp.CriticalDamage = 1f;
            dp.IsCritical = false;
        }

        dp.IsHelpAttack = IsHelpAttackState();
        dp.CanCauseHitState = skill.CanCauseHitState;

        if (IsInTeamCombo)
        {
            // In a team combo, players and assistants multiply damage by ChainAttackPowerIncrease
            // and every hit becomes a floating attack.
            if (GameUnitType == EGameUnitType.PLAYER || GameUnitType == EGameUnitType.ASSISTANT)
            {
                dp.damage *= CreatureParameter.GetInstance().ChainAttackPowerIncrease;
                dp.IsFloatingAttack = true;
            }
        }
        return dp;
    }

    protected bool HasRangeWeapon()
    {
        return true;
    }

    public virtual void DoAttack(ESkillType skill)
    {
    }

    /// <summary>
    /// Starts a new attack window. Every enemy timer gets the skill's HitInterval, the hit count
    /// returns to 0 and the last-hit list is emptied. The healed list is cleared only for the two
    /// healing skills. Skills the unit lacks change nothing.
    /// </summary>
    public virtual void ResetAttack(ESkillType skill)
    {
        if (mSkillList.ContainsKey(skill))
        {
            TimerInterval = mSkillList[skill].HitInterval;
            foreach (Timer timer in mCheckHitTimers.Values)
            {
                timer.SetInterval(TimerInterval, true);
            }
            HitNum = 0;
            if (skill == ESkillType.HealingPulse || skill == ESkillType.HealingShield)
                mHealedGameUnitList.Clear();
            mLastHitEnemyList.Clear();
        }
    }

    /// <summary>
    /// The new timer uses the current TimerInterval. Registering the same enemy twice only logs.
    /// </summary>
    public virtual void AddEnemyCheckHitTimer(GameUnit enemy)
    {
        if (!mCheckHitTimers.ContainsKey(enemy))
        {
            Timer timer = new Timer();
            timer.SetTimer(TimerInterval, false);
            mCheckHitTimers.Add(enemy, timer);
        }
        else
        {
            Debug.Log("XXX: Add Duplicated enemy: " + enemy + " is added to " + entityObject.name);
        }
    }

    /// <summary>
    /// An enemy that was never registered is reported as not ready, with a log entry.
    /// </summary>
    public virtual bool CheckHitTimerReady(GameUnit unit)
    {
        if (mCheckHitTimers.ContainsKey(unit))
            return mCheckHitTimers[unit].Ready();

        Debug.Log("XXX: Check enemy: " + unit.GetObject() + " is not registed in " + entityObject.name);
        return false;
    }

    public bool IsEnemy(GameUnit unit)
    {
        return mCheckHitTimers.ContainsKey(unit);
    }

    public virtual void RemoveEnemyCheckHitTimer(GameUnit enemy)
    {
        if (mCheckHitTimers.ContainsKey(enemy))
            mCheckHitTimers.Remove(enemy);
    }

    /// <summary>
    /// Removes this unit from each enemy's registry and clears their target when it points here,
    /// then empties its own registry and target.
    /// </summary>
    public void LeaveGame()
    {
        foreach (GameUnit enemy in mCheckHitTimers.Keys)
        {
            enemy.RemoveEnemyCheckHitTimer(this);
            if (enemy.Target == this)
                enemy.Target = null;
        }
        CleanCheckHitTimer();
        Target = null;
    }

    public void ResetCheckHitTimer(GameUnit enemy)
    {
        if (mCheckHitTimers.ContainsKey(enemy))
            mCheckHitTimers[enemy].Do();
        else
            Debug.Log("XXX: Reset enemy: " + enemy.GetObject() + " is not registed in " + entityObject.name);
    }

    public virtual void CleanCheckHitTimer()
    {
        mCheckHitTimers.Clear();
    }

    public GameUnit FindEnemyByName(string name)
    {
        foreach (GameUnit enemy in mCheckHitTimers.Keys)
        {
            if (enemy.Name == name)
                return enemy;
        }
        return null;
    }

    /// <summary>
    /// Samples the animator once per frame and shifts the previous value into LastAnimTime. Once
    /// the next state is the requested clip, AnimState is reset to -1.
    /// </summary>
    public void UpdateCurrentAnimTime()
    {
        if (mAnimator != null)
        {
            mAnimStateInfo[0] = mAnimator.GetCurrentAnimatorStateInfo(0);
            mAnimStateInfo[1] = mAnimator.GetNextAnimatorStateInfo(0);
            LastAnimTime = CurrentAnimTime;
            CurrentAnimTime = GetCurrentAnimPercent();
            if (mAnimStateInfo[1].IsName(mAnimNames[mAnimIndex]))
                mAnimator.SetInteger("AnimState", -1);
        }
    }

    public Animator GetAnimator()
    {
        return mAnimator;
    }

    /// <summary>
    /// Both times become -1, so the first sample after the request counts as a crossing for any
    /// event time up to that sample.
    /// </summary>
    public virtual void PlayAnim(int index)
    {
        mAnimIndex = index;
        mAnimator.SetInteger("AnimState", index);
        CurrentAnimTime = -1f;
        LastAnimTime = -1f;
    }

    /// <summary>
    /// Only the current state is matched, never one being transitioned into. A looping time past 1
    /// is wrapped: 2.3 becomes 0.3. Any other state gives 0.
    /// </summary>
    public float GetAnimTime(int nameHash)
    {
        if (mAnimStateInfo[0].nameHash == nameHash)
        {
            float time = mAnimStateInfo[0].normalizedTime;
            if (mAnimStateInfo[0].loop)
                return time > 1f ? time % 1f : time;
            return time;
        }
        return 0f;
    }

    public float GetAnimTime(string name)
    {
        if (mAnimStateInfo[0].IsName(name))
        {
            float time = mAnimStateInfo[0].normalizedTime;
            if (mAnimStateInfo[0].loop)
                return time > 1f ? time % 1f : time;
            return time;
        }
        return 0f;
    }

    private float GetCurrentAnimPercent()
    {
        if (mAnimator == null)
            return 0f;

        // During a transition it reads the next state, so progress follows the clip being entered.
        int stateIndex = mAnimator.IsInTransition(0) ? 1 : 0;
        if (mAnimStateInfo[stateIndex].IsName(mAnimNames[mAnimIndex]))
        {
            float time = mAnimStateInfo[stateIndex].normalizedTime;
            CurrentTotalAnimTime = time;
            if (mAnimStateInfo[stateIndex].loop)
                return time > 1f ? time % 1f : time;
            return time;
        }
        CurrentTotalAnimTime = 0f;
        return 0f;
    }

    public void SetAnimationSpeed(float speed)
    {
        mAnimationChangeSpeedBehaviour.ChangeSpeed(speed);
    }

    /// <summary>
    /// speedScale is 2 - passTime, clamped to 1..2: passTime 0 turns at double speed and 1 or more
    /// at normal speed. At 90 degrees per second, 0.02 seconds and passTime 0.5, the turn is 2.7
    /// degrees. Both vectors are flattened first.
    /// </summary>
    public void TurnTo(Vector3 targetPoint, float degreesPerSecond, float passTime = 1)
    {
        if (degreesPerSecond > 0)
        {
            Vector3 toTarget = targetPoint - GetTransform().position;
            toTarget.y = 0;
            Vector3 forward = entityTransform.forward;
            forward.y = 0;
            float speedScale = 2f - passTime;
            speedScale = Mathf.Clamp(speedScale, 1f, 2f);
            Vector3 newDirection = Vector3.RotateTowards(forward, toTarget, Time.deltaTime * degreesPerSecond * Mathf.Deg2Rad * speedScale, 0f);
            entityTransform.rotation = Quaternion.LookRotation(newDirection);
        }
    }

    public virtual void OnChainStart()
    {
    }

    public virtual void OnChainStop()
    {
    }

    public virtual void AddExperience(float exper)
    {
    }

    public virtual void StartIdle()
    {
    }

    public virtual void SyncStartIdle()
    {
        StartIdle();
    }

    public virtual void StartDead()
    {
    }

    public virtual void StartStun()
    {
    }

    public virtual void StartBeFloatingHit()
    {
    }

    public virtual void StartBeHit()
    {
    }

    public virtual void StartFrozen()
    {
    }

    public virtual void OnSkillStateFinish(GameUnitState state)
    {
        StartIdle();
    }

    public virtual void OnSkillFinish(ESkillType type)
    {
    }

    /// <summary>
    /// The push velocity is the normalized direction times speed. Update applies it through
    /// SimpleMove, so the speed ratio applies, until mPushTime seconds pass.
    /// </summary>
    public void StartPushState(Vector3 direction, float speed = 8f)
    {
        mPushDirection = direction.normalized * speed;
        mPushStartTime = Time.time;
        mPushStateActive = true;
    }

    protected bool mIsDangerous;

    protected bool isDeadLying;
    private float startDeadLyingTime;
    
    public Vector3 MoveDelta { get { return mMoveDelta; } }

    /// <summary>
    /// mMoveDelta is cleared in LateUpdate, so during Update this reflects only the movement added
    /// so far this frame.
    /// </summary>
    public bool IsStill()
    {
        return mMoveDelta.sqrMagnitude < 1e-06f;
    }

    /// <summary>
    /// Plays each sound of the current animation whose time was crossed since the last sample.
    /// </summary>
    public virtual void UpdateSound()
    {
        if (mAudioEvent != null && mAudioEvent.ContainsKey(mAnimIndex))
        {
            foreach (SoundTime st in mAudioEvent[mAnimIndex])
            {
                if (IsAnimTriggered(st.time))
                {
                    PlaySound(st.sound);
                }
            }
        }
    }

    public virtual int GetUserID()
    {
        return -1;
    }

    public virtual byte GetAssistantID()
    {
        return 255;
    }

    public virtual bool IsLocal()
    {
        return true;
    }

    public virtual float GetFriction()
    {
        return GetParam(EParamName.FRICTION);
    }



    /// <summary>
    /// Refreshes the shared instance from the virtual id getters before returning it.
    /// </summary>
    public NetworkID GetNetworkID()
    {
        mNetworkID.channelId = GetUserID();
        mNetworkID.assistId = GetAssistantID();
        return mNetworkID;
    }

    /// <summary>
    /// Zero does nothing. In multiplayer only local players and assistants send a request. Offline
    /// a gain shows green "+n" and a loss red for players and assistants or white for others. The
    /// change is clamped, and StartDead runs when Hp lands on exactly 0.
    /// </summary>
    public void FixedIncreaseHP(int increaseHp, int hitterId)
    {
        if (increaseHp != 0)
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                if (IsLocal())
                {
                    if (GameUnitType == EGameUnitType.ASSISTANT || GameUnitType == EGameUnitType.PLAYER)
                    {
                        PlayerHpIncreaseRequest request = new PlayerHpIncreaseRequest(this, (short)increaseHp, hitterId);
                        GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                    }
                }
            }
            else
            {
                if(increaseHp > 0)
                {
                    AddHUDText("+" + increaseHp, HUDManager.EScreen2DText.GREEN);
                }
                else
				if (GameUnitType == EGameUnitType.ASSISTANT || GameUnitType == EGameUnitType.PLAYER)
					AddHUDText(increaseHp.ToString(), HUDManager.EScreen2DText.RED);
				else
					AddHUDText(increaseHp.ToString(), HUDManager.EScreen2DText.WHITE);
                ChangeHp(increaseHp);
                if (Hp == 0)
                {
                    StartDead();
                }
            }
        }
    }

    /// <summary>
    /// Swaps the model. Unlike SetObject, it keeps impact, experience, level and buff ownership,
    /// and the controller reference is replaced only when the new object has one.
    /// </summary>
    public virtual void RefreshAvatar(GameObject newGo)
    {
        base.Destory();
        base.SetObject(newGo);
        collider = entityObject.collider;
        rigidbody = entityObject.rigidbody;
        if (entityObject.GetComponent<CharacterController>() != null)
        {
            characterController = entityObject.GetComponent<CharacterController>();
            characterControllerCenter = characterController.center;
        }
        
        mAnimator = entityObject.GetComponentInChildren<Animator>();
        if (mAnimator == null)
        {
            Debug.Log("No Character Animator on player");
        }	
    }

    public void AttachHalo()
    {
        // Adds the halo once; a child already named vfx_player_halo prevents a second copy.
        if (!GameApp.GetInstance().GetGameMode().IsFFAMode()) //FFA Mode does not use halo or any other Terrorists/CounterTerrorists mesh switch
        {
            if (entityTransform.FindChild("vfx_player_halo") == null)
            {
                GameObject go = Resources.Load("ZB_effect/vfx_player_halo") as GameObject;
                GameObject cgo = UnityEngine.Object.Instantiate(go) as GameObject;
                cgo.transform.parent = entityTransform;
                cgo.transform.localPosition = Vector3.zero;
                cgo.name = "vfx_player_halo";
            }
        }
    }

    /// <summary>
    /// Starts from the passive ratio (1 without a manager) and subtracts the equipment reduction:
    /// 0.9 - 0.2 gives 0.7. The floor of 0.01 keeps the ratio positive.
    /// </summary>
    public float SkillCoolDownRatio
    {
        get
        {
            float ratio = mPassiveSkillManager != null ? mPassiveSkillManager.GetSkillColdDownRatio() : 1f;
            float equipmentRatio = mEquipments.GetParamFromAllEquipment(Property.coldDownTime);
            ratio -= equipmentRatio;
            return ratio < 0.01f ? 0.01f : ratio;
        }
    }

    public virtual bool IsInStunState()
    {
        return false;
    }

    public bool IsBoss()
    {
        return mCreatureType == ECreatureType.KNIGHT
            || mCreatureType == ECreatureType.STONE_GIANT
            || mCreatureType == ECreatureType.AIR_ELEMENTAL
            || mCreatureType == ECreatureType.DRAGON
            || mCreatureType == ECreatureType.ARCHMAGE
            || mCreatureType == ECreatureType.SURVIVAL_KNIGHT
            || mCreatureType == ECreatureType.SURVIVAL_STONE_GIANT
            || mCreatureType == ECreatureType.SURVIVAL_AIR_ELEMENTAL
            || mCreatureType == ECreatureType.SURVIVAL_DRAGON
            || mCreatureType == ECreatureType.SURVIVAL_ARCHMAGE;
    }

    /// <summary>
    /// Handles only the head of the queue, one step per frame. A timed-out head is removed and the
    /// next text shows on a later frame, so texts appear one after another, ScreenTextInterval
    /// apart.
    /// </summary>
    private void ShowHUDText()
    {
        if (mHUDTextList.Count > 0)
        {
            if (mHUDTextList[0].IsTimeOut())
                mHUDTextList.Remove(mHUDTextList[0]);
            else if (!mHUDTextList[0].IsShowing())
                mHUDTextList[0].Show(this);
        }
    }

    public void AddHUDText(String str, HUDManager.EScreen2DText type)
    {
        mHUDTextList.Add(new HUDText(str, type));
    }

    /// <summary>
    /// Only local units queue entries, so remote units never show these numbers.
    /// </summary>
    public void AddCriticalOrPassive(int decreaseHp = 0, string localId = null)
    {
        if (IsLocal())
        {
            CriticalAndPassive bean = new CriticalAndPassive();
            bean.localId = localId;
            bean.decreaseHp = decreaseHp;
            mCriticalAndPassiveList.Add(bean);
        }
    }

    /// <summary>
    /// When the timer is ready, shows up to six queued entries and removes each. Entry i is offset
    /// by (i, 0, -i) so the numbers do not overlap; the rest wait for the next ready tick.
    /// </summary>
    protected void UpdateCriticalOrPassive()
    {
        if (mCriticalAndPassiveList.Count > 0)
        {
            if (mCriticalAndPassiveTimer.Ready())
            {
                mCriticalAndPassiveTimer.Do();

                int showNum = Mathf.Min(6, mCriticalAndPassiveList.Count);
                Vector3 normal = new Vector3(1, 0, -1);
                for (int i = 0; i < showNum; ++i)
                {
                    Vector3 theShowOffset = normal * i;

                    CriticalAndPassive bean = mCriticalAndPassiveList[0];
                    if (bean.localId == null)
                    {
                        HUDManager.GetInstance().DisplayCritical(this, bean.decreaseHp, theShowOffset);
                    }
                    else
                    {
                        HUDManager.GetInstance().DisplayUsePassive(GetPosition() + theShowOffset, bean.localId);
                    }

                    mCriticalAndPassiveList.RemoveAt(0);
                }
            }
        }
    }

    /// <summary>
    /// Clamps Hp to 0..MaxHp. For living players and assistants, falling below DangerousHpPercent
    /// sets the danger state and calls BecomeDangerous(true) on every such change. Rising above
    /// clears it once. A ratio exactly at the threshold, or Hp 0, leaves it unchanged.
    /// </summary>
    public void ChangeHp(int hp)
    {
        this.Hp += hp;
        if (Hp > MaxHp) Hp = MaxHp;
        else if (Hp < 0) Hp = 0;

        if (GameUnitType == EGameUnitType.PLAYER || GameUnitType == EGameUnitType.ASSISTANT)
        {
            if (Hp > 0)
            {
                float p = HpPercent;
                float danger = CreatureParameter.GetInstance().DangerousHpPercent;
                if (p < danger)
                {
                    mIsDangerous = true;
                    BecomeDangerous(true);
                }

                if (p > danger && mIsDangerous)
                {
                    mIsDangerous = false;
                    BecomeDangerous(false);
                }
            }
        }
    }

    protected Timer hpHudTimer;
    protected float hpIncreaseHud = 0;
    /// <summary>
    /// Heals gathered in hpIncreaseHud show as one green number each time the timer is ready. A
    /// total below 1 is kept until it reaches a whole point.
    /// </summary>
    protected void ShowHudHp()
    {
        if (hpHudTimer.Ready())
        {
            hpHudTimer.Do();

            if ((int)hpIncreaseHud > 0)
            {
                AddHUDText("+" + (int)hpIncreaseHud, HUDManager.EScreen2DText.GREEN);
                hpIncreaseHud = 0;
            }
        }
    }

    protected AdditiveColorVary mAdditiveColorVary;
    // dangerous 
    public void BecomeDangerous(bool enable)
    {
        if (IsLocal())
        {
            if (mAdditiveColorVary != null)
            {
                if (enable) mAdditiveColorVary.StartDangerous(Color.red, Color.white, new Color(1f,0.5f,0f));
                else mAdditiveColorVary.EndDangerous();
            }
            HUDManager.GetInstance().SetPlayerDangerous(enable, LocalPlayer.GetInstance().GetAssistantIndex(this));
        }
    }

    /// <summary>
    /// Ends and removes every buff, stops color effects and clears the lying flag, so the next
    /// DeadLying call starts the timer again.
    /// </summary>
    public void OnPreDeadLying()
    {
        isDeadLying = false;

        mBuffController.End();
        mBuffController.mBuffList.Clear();

        mColorChangeBehaviour.StopAllColorChange();
    }

    /// <summary>
    /// The first call starts the timer. Later calls hide the still-active object once more than
    /// lyingduration seconds have passed.
    /// </summary>
    public void DeadLying(float lyingduration)
    {
        if (!isDeadLying)
        {
            isDeadLying = true;
            startDeadLyingTime = Time.time;
        }
        else
        {
            if (entityObject != null && entityObject.activeSelf)
				if (Time.time - startDeadLyingTime > lyingduration)
                {
					Hide();
                }
        }
    }

    /// <summary>
    /// Transforms are not sent while dead-lying or when the object is missing or inactive.
    /// </summary>
    public bool CanSendTransform()
	{	
		return entityObject != null && entityObject.activeSelf && !isDeadLying;
	}

    /// <summary>
    /// Wraps the received pose and passes it to the interpolation, together with the state id and
    /// this unit's transform.
    /// </summary>
    public void UpdateTransform(Vector3 pos, float eulerAnglesY, int timeStamp, byte stateId)
    {
        NetworkTransform transform = new NetworkTransform(pos, eulerAnglesY, timeStamp, true);
        interpolation.StateId = stateId;
        interpolation.SetTransform(entityTransform);
        interpolation.ReceiveTransform(transform);
    }

    /// <summary>
    /// Weighted pick. With chances 1 and 3 the sum is 4. For r = 2.5 the first entry fails (2.5
    /// &gt; 1), r drops to 1.5, and the second entry is chosen. An empty array gives sum 0, no loop
    /// passes and a logged null.
    /// </summary>
    protected ICharacterSkill GetRandomSkill(SkillChanceData[] datas)
    {
        float sum = 0;
        foreach (SkillChanceData per in datas)
        {
            sum += per.chance;
        }

        float r = UnityEngine.Random.Range(0.0f, sum);
        for (int i = 0; i < datas.Length; ++i)
        {
            if (r <= datas[i].chance)
            {
                return datas[i].skill;
            }
            else
            {
                r -= datas[i].chance;
            }
        }

        Debug.LogError("not included in every one.");
        return null;
    }
    
    public virtual Collider GetBodyCollider(){
        return this.GetObject().collider;
    }
    
    /// <summary>
    /// The seat picks a halo by seatId % 4: seat 6 gives the red one. If that halo is already
    /// present nothing changes. Otherwise the first other halo found is removed and the chosen one
    /// is loaded and parented at the pivot.
    /// </summary>
    public void ReAttachHaloInFFA(int seatId)
    {
        if (entityTransform != null)
        {
            string[] effects = {"vfx_player_halo", "vfx_player_halo_green", "vfx_player_halo_red", "vfx_player_halo_yellow" };
            string newName = effects[seatId % effects.Length];

            if (entityTransform.FindChild(newName) != null)
                return;

            foreach (string effectName in effects)
            {
                Transform oldItem= entityTransform.FindChild(effectName);
                if (oldItem != null)
                {
                    oldItem.gameObject.SetActive(false);
                    oldItem.parent = null;
                    UnityEngine.Object.Destroy(oldItem.gameObject);
                    break;
                }
            }

            GameObject go = Resources.Load("ZB_effect/" + newName) as GameObject;
            GameObject cgo = UnityEngine.Object.Instantiate(go) as GameObject;
            cgo.transform.parent = entityTransform;
            cgo.transform.localPosition = Vector3.zero;
            cgo.name = newName;
        }
    }
}
