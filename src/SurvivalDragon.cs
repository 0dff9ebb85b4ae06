/*
 * A variant of the Dragon boss with the same ground, air and stun cycle and the same damage-based
 * stun rules, tuned by CreatureParameter's SurvivalDragon entry. It reuses Dragon's shared static
 * states. It adds a cry attack and a fire-burn skill, and picks ground skills by weight through
 * mSkillChanceArray and GetRandomSkill. Its shadow is not hidden at Init and is pinned to another
 * height, and it borrows the DRAGON audio event set. Update drives phase switches each frame,
 * OnHpChange drives stun from accumulated damage, and the CanChangeTo overrides gate hit reactions
 * by phase.
 */
using UnityEngine;

public class SurvivalDragon : Boss
{
    // skill
    private DragonPounceAttackSkill mPounceAttackSkill = new DragonPounceAttackSkill();
    private Collider mFistCollider;
    private Collider mFlameCollider;
    private Collider mSprintCollider;
    private Collider mRecoverCollider;
    private FlameAttackSkill mFlameAttackSkill;
    private RangeAttackSkill mRangeAttackSkill;
    private RushSkill mFlySprintSkill;
    /// <summary>
    /// Cry attack skill; it joins the weighted ground choice and hits through the fist collider in
    /// DoAttack.
    /// </summary>
    private NormalAttackSkill mCryAttackSkill;

    //Info
    private SurvivalDragonEnemyInfo mInfo;

    // state
    public enum EInternalState
    {
        LAND,
        FLY,
        STUN,
    }
    private EInternalState mInternalState;
    /// <summary>
    /// Time stun began; Update ends the stun once mInfo.StunTime has passed and InPlayingState
    /// holds.
    /// </summary>
    private float mStunStateStartTime;
    /// <summary>
    /// Hp at the last reset (Init, stun entry or LeaveStun); damage counts as mLastHp minus Hp, so
    /// hits accumulate until the next reset.
    /// </summary>
    private int mLastHp;
    /// <summary>
    /// Thresholds fixed in Init as fractions of the starting Hp, for entering stun and for leaving
    /// it early.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;

    /// <summary>
    /// Start of the current LAND or FLY phase, reset whenever the phase switches.
    /// </summary>
    private float mInternalStateStartTime;

    /// <summary>
    /// Child named "Collider", active only between OnMeleeAttack and OnMeleeAttackEnd.
    /// </summary>
    private GameObject mCollider;
    private GameObject mShadow;
    private Vector3 mShadowPosition;

    public Transform MouthTransform;
    public SurvivalDragon()
    {
        mCreatureType = ECreatureType.SURVIVAL_DRAGON;
        // Read by index, so order matters; single-space entries keep the later names at their
        // positions.
        mAnimNames = new string[] {
            "Base.Idle",
            "Base.Move",
            "Base.Pounce",
            "Base.BeHit",
            "Base.Stun",
            " ",
            "Base.Dead",
            "Base.Flame",
            "Base.Rise",
            "Base.Land",
            "Base.FlyIdle",
            "Base.FlyWalk",
            "Base.FlyAttack",
            "Base.FlyBeHit",
            "Base.Enter",
            "Base.BeforeStun",
            "Base.AfterStun",
            "Base.Recover",
            "Base.Cry",
            " ",
            " ",
            "Base.RushAttack1",
            "Base.RushAttack2",
            "Base.RushAttack3"
        };
    }

    public override void Init()
    {
        IsNewState = true;
        base.Init();

        mFistCollider = InitWeaponCollider(BoneName.DragonHead, true);
        mFlameCollider = InitWeaponCollider(BoneName.DragonFlame,true);
        mSprintCollider = InitWeaponCollider(BoneName.DragonHead, true);
        mRecoverCollider = InitWeaponCollider(BoneName.DragonRecover, true);
        InitSkill(ESkillType.BossMeleeAttack, mPounceAttackSkill, Creature.BOSS_MELEE_ATTACK_STATE);
        SetNormalSkill(mPounceAttackSkill, Creature.BOSS_MELEE_ATTACK_STATE);
        // InitSkill returns the base type, so these casts throw InvalidCastException if another
        // concrete skill is returned.
        mFlameAttackSkill = (FlameAttackSkill)InitSkill(ESkillType.FlameAttack, null);
        mRangeAttackSkill = (RangeAttackSkill)InitSkill(ESkillType.BossRangeAttack, null);
        mRangeAttackSkill.VFXName = "ZB_effect/vfx_dragon_FrieBall";
        InitSkill(ESkillType.RecoverAttack, null);
        // FireBurn is registered without a field or an added state.
        InitSkill(ESkillType.FireBurn, null);
        mFlySprintSkill = (RushSkill)InitSkill(ESkillType.RushAttack, null);
        mCryAttackSkill = (NormalAttackSkill)InitSkill(ESkillType.CryAttack, null);
        mIsHitOnNormalCritical = false; // 正常情况下不会被打出硬直
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;
        mIsUseGravity = false;

        ConditionStateManager.GetInstance().InitConditionState(this);
        mInfo = CreatureParameter.GetInstance().SurvivalDragon;
        mLastHp = Hp;
        // Example: Hp 2000 with HpEnterStun 0.2 gives 400, and HpLeaveStun 0.05 gives 100; the int
        // cast truncates.
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        RiseSpeed = mInfo.RiseSpeed;
        RiseHeight = mInfo.RiseHeight;
        LandSpeed = mInfo.LandSpeed;

        // Starts grounded, with the land-phase timer running from Init.
        mInternalState = EInternalState.LAND;
        mInternalStateStartTime = Time.time;
        Transform smashEffectNode = FindChild(BoneName.DragonMouth);
        mCollider = entityTransform.FindChild("Collider").gameObject;
        mCollider.SetActive(false);

        mFlameAttackSkill.Collider = mFlameCollider.gameObject;

        mFlySprintSkill.IgnoreCollision = true;
        mFlySprintSkill.VFXName = "ZB_effect/vfx_dragon_rush";

        BaseFlySpeed = mInfo.FlyMoveSpeed;

        // A DragonCamera-tagged object, if present, gets its Bezier path target set to this boss.
        GameObject dragonCameraGO = GameObject.FindGameObjectWithTag("DragonCamera");
        if (dragonCameraGO != null)
        {
            CameraPathBezier cpb = dragonCameraGO.GetComponent<CameraPathBezier>();
            cpb.target = entityTransform;
        }

        // First direct child whose name contains "shadow"; unlike Dragon, it keeps whatever active
        // state it already has, and EShowShadow can still turn it on.
        for (int i = 0; i < entityTransform.childCount; ++i)
        {
            if (entityTransform.GetChild(i).name.Contains("shadow"))
            {
                mShadow = entityTransform.GetChild(i).gameObject;
                break;
            }
        }

        // Dragon's static state objects are shared here, plus the cry attack state.
        AddSkillState(Dragon.FLAME_ATTACK_STATE);
        AddSkillState(Creature.RUSH_ATTACK1_STATE);
        AddSkillState(Creature.RUSH_ATTACK2_STATE);
        AddSkillState(Creature.RUSH_ATTACK3_STATE);
        AddSkillState(Dragon.CRY_ATTACK_STATE);

        // Three weighted ground skills read from the info; ChooseAttackSkill passes this array to
        // GetRandomSkill.
        mSkillChanceArray = new SkillChanceData[3];
        mSkillChanceArray[0].chance = mInfo.LandPounce;
        mSkillChanceArray[0].skill = mPounceAttackSkill;
        mSkillChanceArray[1].chance = mInfo.LandFlame;
        mSkillChanceArray[1].skill = mFlameAttackSkill;
        mSkillChanceArray[2].chance = mInfo.CryAttackChance;
        mSkillChanceArray[2].skill = mCryAttackSkill;

        // Uses the audio event set of the plain DRAGON creature type.
        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(ECreatureType.DRAGON);
        MouthTransform = entityTransform.FindChild(BoneName.DragonMouth2);
    }

    public override void Update()
    {
        base.Update();

        if (mInternalState == EInternalState.FLY)
        {
            if (mState == Creature.RUSH_ATTACK2_STATE)
            {
                // Above SprintHeight over the rise start, the body sinks at LandSpeed each frame
                // of the middle rush state.
                if (GetPosition().y - RiseStartHeight > mInfo.SprintHeight)
                {
                    SimpleMove(Vector3.down * mInfo.LandSpeed);
                }
                // After the rush skill's Duration, a roll below SprintLandChance lands the boss;
                // for 0.25 that is about one time in four, otherwise RUSH_ATTACK3 follows.
                if (Time.time - StateStartTime > mFlySprintSkill.Duration)
                {
                    if (UnityEngine.Random.value < mInfo.SprintLandChance)
                    {
                        SetState(Dragon.LAND_STATE);
                        mInternalState = EInternalState.LAND;
                        mInternalStateStartTime = Time.time;
                    }
                    else
                    {
                        SetState(Creature.RUSH_ATTACK3_STATE);
                    }
                }
            }
            // FlyStayTime ends the air phase, but the landing waits until the boss is idle or
            // moving in flight.
            if (Time.time - mInternalStateStartTime > mInfo.FlyStayTime)
            {
                if (mState == Dragon.FLY_IDLE_STATE || mState == Dragon.FLY_MOVE_STATE)
                {
                    SetState(Dragon.LAND_STATE);
                    mInternalState = EInternalState.LAND;
                    mInternalStateStartTime = Time.time;
                }
            }
        }
        else if (mInternalState == EInternalState.LAND)
        {
            // LandStayTime ends the ground phase, but the rise waits for BOSS_IDLE or CATCH.
            if (Time.time - mInternalStateStartTime > mInfo.LandStayTime)
            {
                if (mState == Creature.BOSS_IDLE_STATE || mState == Creature.CATCH_STATE)
                {
                    SetState(Dragon.RISE_STATE);
                    mInternalState = EInternalState.FLY;
                    mInternalStateStartTime = Time.time;
                }
            }
        }
        else if (mInternalState == EInternalState.STUN)
        {
            // The timeout exit also needs InPlayingState; damage can end stun sooner through
            // OnHpChange.
            if (Time.time - mStunStateStartTime > mInfo.StunTime && InPlayingState())
            {
                LeaveStun();
            }
        }
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        // Holds the shadow at a fixed world height under the body, following x and z only.
        if (mShadow)
        {
            mShadowPosition = entityTransform.position;
            mShadowPosition.y = -4.23f;
            mShadow.transform.position = mShadowPosition;
        }
    }

    public override void DoAttack(ESkillType skill)
    {
        if (skill == ESkillType.BossMeleeAttack)
        {
            DoAttack(mSkillList[skill],mFistCollider);
            DoAutoTarget(Target, skill, false);
            // Pushes the body down 10 units per call; gravity is off for this creature.
            SimpleMove(Vector3.down * 10);
            // Turns toward a non-null Target only while animation time is within AutoRotationTime
            // x to y, inclusive.
            if (CurrentAnimTime >= mPounceAttackSkill.AutoRotationTime.x && CurrentAnimTime <= mPounceAttackSkill.AutoRotationTime.y
                && Target != null)
            {
                TurnTo(Target.GetPosition(), mPounceAttackSkill.AutoRotationSpeed);
            }
        }
        else if (skill == ESkillType.RecoverAttack)
        {
            // Unlike Dragon, the hit is applied before the effect at the 0.25 trigger point.
            DoAttack(mSkillList[skill],mRecoverCollider);
            if (IsAnimTriggered(0.25f))
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_cry01", MouthTransform.position, -1f, false);
            }
        }
        else if (skill == ESkillType.RushAttack)
        {
            DoAttack(mSkillList[skill],mSprintCollider);
        }
        else if (skill == ESkillType.CryAttack)
        {
            // The cry attack reuses the head-bone fist collider.
            DoAttack(mSkillList[skill], mFistCollider);
        }
    }

    public override void StartAttack()
    {
        if (mInternalState == EInternalState.FLY)
        {
            // Only the air phase starts attacks here: a roll below FlyRange picks the fireball
            // state, otherwise the rush chain opens at RUSH_ATTACK1.
            if (UnityEngine.Random.value < mInfo.FlyRange)
            {
                SetState(Dragon.FLY_RANGE_STATE);
            }
            else
            {
                SetState(Creature.RUSH_ATTACK1_STATE);
            }
        }
    }

    public override void ChooseAttackSkill()
    {
        // Uses Ready2 and makes no Do call; on the ground the skill comes from the weighted array,
        // and in the air CurrentSkill is left as is.
        if (mChooseSkillTimer.Ready2())
        {
            if (mInternalState == EInternalState.LAND)
            {
                CurrentSkill = GetRandomSkill(mSkillChanceArray);
            }
        }
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        return false;
    }

    public override bool CanChangeToHitState(DamageProperty dp)
    {
        // Hits cause a reaction only during stun, never in the air or on the ground.
        if (mInternalState == EInternalState.FLY || mInternalState == EInternalState.LAND)
        {
            return false;
        }
        return base.CanChangeToHitState(dp);
    }

    /// <summary>
    /// Returns true when the phase changed. Example with thresholds 400 and 100, from 2000 hp:
    /// losing 450 starts stun at 1550, and falling below 1450 then ends it; a loss equal to a
    /// threshold does nothing.
    /// </summary>
    public override bool OnHpChange()
    {
        if (mInternalState == EInternalState.FLY || mInternalState == EInternalState.LAND)
        {
            if (mLastHp - Hp > mEnterStunHp)
            {
                StartStun();
                mInternalState = EInternalState.STUN;
                mStunTime = 999.0f; // means in forever
                mIsHitOnNormalCritical = true;
                mIsHitOnHelpAttack = true;
                mStunStateStartTime = Time.time;
                mLastHp = Hp; // reset the last hp
               return true;
            }
        }

        // The entry branch returns first, so one call cannot both enter and leave stun.
        if (mInternalState == EInternalState.STUN)
        {
            if (mLastHp - Hp > mLeaveStunHp)
            {
                LeaveStun();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shared exit for timeout and damage: recover state, ground phase with a new timer, staggering
    /// off again and the damage count restarted.
    /// </summary>
    public void LeaveStun()
    {
        SetState(Creature.RECOVER_STATE);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Recovery",
            GetTransform(),
            Vector3.up * 3.5f,
            GetTransform().forward, 3f);
        mInternalState = EInternalState.LAND;
        mInternalStateStartTime = Time.time;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // The cry and fire-burn skills are not in this list, so their hits play no sound here.
        if (skillType == ESkillType.BossMeleeAttack || skillType == ESkillType.BossRangeAttack ||
            skillType == ESkillType.FlameAttack || skillType == ESkillType.RecoverAttack || skillType == ESkillType.RushAttack)
        {
            PlaySound(ESoundName.sound_hit_blunt);
        }
        if (skillType == ESkillType.BossRangeAttack)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_firhit",
            target.GetTransform(),
            Vector3.zero, target.GetTransform().forward, 2f);
        }
    }

    public override void OnMeleeAttack()
    {
        base.OnMeleeAttack();
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_attack",
            GetTransform(),
            Vector3.zero,GetTransform().forward, 4f);
        // Enables the body collider for the melee window until OnMeleeAttackEnd.
        mCollider.SetActive(true);
    }

    public override void OnMeleeAttackEnd()
    {
        base.OnMeleeAttackEnd();
        mCollider.SetActive(false);
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // Turns the shadow on and returns false without calling the base; other messages go to
        // base.HandleMessage.
        if (message == EConditionMessage.EShowShadow)
        {
            if (mShadow)
            {
                mShadow.SetActive(true);
            }
            return false;
        }

        return base.HandleMessage(message);
    }

    public override bool CanChangeToFrozenState(DamageProperty dp)
    {
        // Freezing and stunning effects need the ground phase as well as the base rules.
        return base.CanChangeToFrozenState(dp) && mInternalState == EInternalState.LAND;
    }

    public override bool CanChangeToStunState(DamageProperty dp)
    {
        return base.CanChangeToStunState(dp) && mInternalState == EInternalState.LAND;
    }

    public override void OnSkillCast()
    {
        // Flame and cry casts share the same effect, 3 units ahead along the facing direction.
        if (CurrentSkill == mFlameAttackSkill || CurrentSkill == mCryAttackSkill)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001",
            GetPosition() + entityTransform.TransformDirection(Vector3.forward * 3.0f), 3.0f, true, false, 3.0f);
        }
    }
}
