/*
 * A flying boss whose behavior cycles through three internal phases (ground, air and stunned),
 * layered over the creature state machine of Boss. Init wires weapon colliders, skills and tuning
 * from CreatureParameter's BossDragon entry. Update then runs each frame after base.Update and
 * switches phases on timers, but only while the boss is in an idle or moving state.
 * ChooseAttackSkill picks ground skills and StartAttack picks air attacks. OnHpChange counts
 * damage since a reset point to move the boss into and out of stun, and the CanChangeTo overrides
 * decide which hit reactions each phase accepts.
 */
using UnityEngine;

public class Dragon : Boss
{
    /// <summary>
    /// Phase kept alongside the creature state; it decides which attacks are chosen, which hit
    /// reactions are allowed and which timer Update checks.
    /// </summary>
    public enum EInternalState
    {
        LAND,
        FLY,
        STUN,
    }
    // skill
    private DragonPounceAttackSkill mPounceAttackSkill = new DragonPounceAttackSkill();
    /// <summary>
    /// The fist and sprint colliders are both built on the head bone but kept as separate objects,
    /// one for each skill that DoAttack hits with.
    /// </summary>
    private Collider mFistCollider;
    private Collider mFlameCollider;
    private Collider mSprintCollider;
    private Collider mRecoverCollider;
    private FlameAttackSkill mFlameAttackSkill;
    private RangeAttackSkill mRangeAttackSkill;
    private RushSkill mFlySprintSkill;

    //Info
    private DragonEnemyInfo mInfo;

    // state
    private EInternalState mInternalState;
    /// <summary>
    /// Time the stun phase began; Update compares it with mInfo.StunTime to end the stun on
    /// timeout.
    /// </summary>
    private float mStunStateStartTime;
    /// <summary>
    /// Hp at the last reset point (Init, stun entry or LeaveStun); OnHpChange measures damage as
    /// mLastHp minus Hp, so separate hits add up until the next reset.
    /// </summary>
    private int mLastHp;
    /// <summary>
    /// Damage thresholds for entering stun and for leaving it early, fixed in Init as fractions of
    /// Hp at that moment.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;

    /// <summary>
    /// Start of the current LAND or FLY phase, reset on every phase switch, for the LandStayTime
    /// and FlyStayTime checks.
    /// </summary>
    private float mInternalStateStartTime;

    /// <summary>
    /// Child object named "Collider", kept inactive except between OnMeleeAttack and
    /// OnMeleeAttackEnd.
    /// </summary>
    private GameObject mCollider;
    private GameObject mShadow;
    private Vector3 mShadowPosition;

    /// <summary>
    /// Static fields, so one object per state is shared by every creature that uses it,
    /// SurvivalDragon included.
    /// </summary>
    public static CreatureState FLAME_ATTACK_STATE = new FlameAttackState();
    public static CreatureState RISE_STATE = new RiseState();
    public static CreatureState LAND_STATE = new LandState();
    public static CreatureState FLY_IDLE_STATE = new FlyIdleState();
    public static CreatureState FLY_MOVE_STATE = new FlyMoveState();
    public static CreatureState FLY_RANGE_STATE = new FlyRangeAttackState();
    public static CreatureState ENTER_STATE = new CreaturePlayAnimState() { mAnim = ECreatureAnim.GETDOWN };
    public static CreatureState CRY_ATTACK_STATE = new CryAttackState() { mAnim = ECreatureAnim.DODGE, mSkillType = ESkillType.CryAttack };
    public Transform MouthTransform;
    public Dragon()
    {
        mCreatureType = ECreatureType.DRAGON;
        // Entries are read by position, so order matters; the single-space strings hold places so
        // the later names keep their indices.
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
        // The pounce is registered as the melee skill and also made the normal skill that
        // ChooseAttackSkill hands out on the ground.
        InitSkill(ESkillType.BossMeleeAttack, mPounceAttackSkill, Creature.BOSS_MELEE_ATTACK_STATE);
        SetNormalSkill(mPounceAttackSkill, Creature.BOSS_MELEE_ATTACK_STATE);
        // InitSkill returns the base skill type, so these casts throw InvalidCastException if a
        // different concrete skill comes back for these skill types.
        mFlameAttackSkill = (FlameAttackSkill)InitSkill(ESkillType.FlameAttack, null);
        mRangeAttackSkill = (RangeAttackSkill)InitSkill(ESkillType.BossRangeAttack, null);
        mRangeAttackSkill.VFXName = "ZB_effect/vfx_dragon_FrieBall";
        InitSkill(ESkillType.RecoverAttack, null);
        mFlySprintSkill = (RushSkill)InitSkill(ESkillType.RushAttack, null);
        mIsHitOnNormalCritical = false; // 正常情况下不会被打出硬直
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;
        // Gravity is off; Update and DoAttack move the body down explicitly with SimpleMove where
        // needed.
        mIsUseGravity = false;

        ConditionStateManager.GetInstance().InitConditionState(this);
        mInfo = CreatureParameter.GetInstance().BossDragon;
        // Read after base.Init, and both thresholds are derived from this starting Hp. Example: Hp
        // 1000 with HpEnterStun 0.25 and HpLeaveStun 0.1 gives 250 and 100, with the int cast
        // truncating any fraction.
        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        RiseSpeed = mInfo.RiseSpeed;
        RiseHeight = mInfo.RiseHeight;
        LandSpeed = mInfo.LandSpeed;

        // The boss starts grounded, with the land-phase timer running from Init.
        mInternalState = EInternalState.LAND;
        mInternalStateStartTime = Time.time;
        Transform smashEffectNode = FindChild(BoneName.DragonMouth);
        mCollider = entityTransform.FindChild("Collider").gameObject;
        mCollider.SetActive(false);

        // The flame skill hits through the collider built on the flame bone.
        mFlameAttackSkill.Collider = mFlameCollider.gameObject;

        mFlySprintSkill.IgnoreCollision = true;
        mFlySprintSkill.VFXName = "ZB_effect/vfx_dragon_rush";

        BaseFlySpeed = mInfo.FlyMoveSpeed;

        // If a camera tagged DragonCamera exists, its Bezier path is pointed at this boss; with no
        // such object the step is skipped.
        GameObject dragonCameraGO = GameObject.FindGameObjectWithTag("DragonCamera");
        if (dragonCameraGO != null)
        {
            CameraPathBezier cpb = dragonCameraGO.GetComponent<CameraPathBezier>();
            cpb.target = entityTransform;
        }

        // Takes the first direct child whose name contains "shadow" (case-sensitive) and hides it
        // until an EShowShadow message; with no match mShadow stays null and all shadow code is
        // skipped.
        for (int i = 0; i < entityTransform.childCount; ++i)
        {
            if (entityTransform.GetChild(i).name.Contains("shadow"))
            {
                mShadow = entityTransform.GetChild(i).gameObject;
                mShadow.SetActive(false);
                break;
            }
        }

        // Registers the states these skills run in, beyond the melee state passed to InitSkill.
        AddSkillState(FLAME_ATTACK_STATE);
        AddSkillState(Creature.RUSH_ATTACK1_STATE);
        AddSkillState(Creature.RUSH_ATTACK2_STATE);
        AddSkillState(Creature.RUSH_ATTACK3_STATE);
        MouthTransform = entityTransform.FindChild(BoneName.DragonMouth2);
    }

    public override void Update()
    {
        base.Update();

        // Air phase: handles the middle step of the rush chain, then the timeout back to the
        // ground.
        if (mInternalState == EInternalState.FLY)
        {
            if (mState == Creature.RUSH_ATTACK2_STATE)
            {
                // While more than SprintHeight above where the rise began, the body is pushed down
                // at LandSpeed each frame.
                if (GetPosition().y - RiseStartHeight > mInfo.SprintHeight)
                {
                    SimpleMove(Vector3.down * mInfo.LandSpeed);
                }
                // Once the state has run longer than the rush skill's Duration, Random.value (0 to
                // 1) below SprintLandChance lands the boss, so 0.3 lands about 30% of the time;
                // otherwise the chain goes on to RUSH_ATTACK3.
                if (Time.time - StateStartTime > mFlySprintSkill.Duration)
                {
                    if (UnityEngine.Random.value < mInfo.SprintLandChance)
                    {
                        SetState(LAND_STATE);
                        mInternalState = EInternalState.LAND;
                        mInternalStateStartTime = Time.time;
                    }
                    else
                    {
                        SetState(Creature.RUSH_ATTACK3_STATE);
                    }
                }
            }
            // After FlyStayTime the boss lands, but only from idle or moving flight states; in any
            // other state the check repeats each frame until one is reached.
            if (Time.time - mInternalStateStartTime > mInfo.FlyStayTime)
            {
                if (mState == FLY_IDLE_STATE || mState == FLY_MOVE_STATE)
                {
                    SetState(LAND_STATE);
                    mInternalState = EInternalState.LAND;
                    mInternalStateStartTime = Time.time;
                }
            }
        }
        else if (mInternalState == EInternalState.LAND)
        {
            // After LandStayTime the boss rises, only from BOSS_IDLE or CATCH; other states
            // postpone the switch frame by frame.
            if (Time.time - mInternalStateStartTime > mInfo.LandStayTime)
            {
                if (mState == Creature.BOSS_IDLE_STATE || mState == Creature.CATCH_STATE)
                {
                    SetState(RISE_STATE);
                    mInternalState = EInternalState.FLY;
                    mInternalStateStartTime = Time.time;
                }
            }
        }
        else if (mInternalState == EInternalState.STUN)
        {
            // Stun ends on timeout only once InPlayingState also holds; OnHpChange can end it
            // sooner through damage.
            if (Time.time - mStunStateStartTime > mInfo.StunTime && InPlayingState())
            {
                LeaveStun();
            }
        }
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        // Keeps the shadow under the body at a fixed world height, following only x and z.
        if (mShadow)
        {
            mShadowPosition = entityTransform.position;
            mShadowPosition.y = -127;
            mShadow.transform.position = mShadowPosition;
        }
    }

    public override void DoAttack(ESkillType skill)
    {
        // Hits with the head collider, aims at Target and pushes the body down 10 units on every
        // call.
        if (skill == ESkillType.BossMeleeAttack)
        {
            DoAttack(mSkillList[skill],mFistCollider);
            DoAutoTarget(Target, skill, false);
            SimpleMove(Vector3.down * 10);
            // Inside the AutoRotationTime window (x to y, inclusive, in animation time) the dragon
            // turns toward a non-null Target at AutoRotationSpeed.
            if (CurrentAnimTime >= mPounceAttackSkill.AutoRotationTime.x && CurrentAnimTime <= mPounceAttackSkill.AutoRotationTime.y
                && Target != null)
            {
                TurnTo(Target.GetPosition(), mPounceAttackSkill.AutoRotationSpeed);
            }
        }
        else if (skill == ESkillType.RecoverAttack)
        {
            // The mouth effect spawns when the animation reaches the 0.25 trigger point, before
            // the recover collider applies the hit.
            if (IsAnimTriggered(0.25f))
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_cry01", MouthTransform.position, -1f, false);
            }
            DoAttack(mSkillList[skill],mRecoverCollider);
        }
        else if (skill == ESkillType.RushAttack)
        {
            DoAttack(mSkillList[skill],mSprintCollider);
        }
    }

    public override void StartAttack()
    {
        // Only the air phase starts attacks here; on the ground this method does nothing. FlyRange
        // is the probability of the fireball state, and otherwise the rush chain begins at
        // RUSH_ATTACK1.
        if (mInternalState == EInternalState.FLY)
        {
            if (UnityEngine.Random.value < mInfo.FlyRange)
            {
                SetState(FLY_RANGE_STATE);
            }
            else
            {
                SetState(Creature.RUSH_ATTACK1_STATE);
            }
        }
    }

    public override void ChooseAttackSkill()
    {
        // The timer limits how often a skill is picked, and Do restarts it. On the ground
        // LandPounce is the pounce probability, so 0.6 gives pounce 60% and flame 40%; in the air
        // CurrentSkill is left unchanged.
        if (mChooseSkillTimer.Ready())
        {
            mChooseSkillTimer.Do();
            if (mInternalState == EInternalState.LAND)
            {
                if (UnityEngine.Random.value < mInfo.LandPounce)
                {
                    CurrentSkill = mNormalSkill;
                }
                else
                {
                    CurrentSkill = mFlameAttackSkill;
                }
            }
        }
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        return false;
    }

    public override bool CanChangeToHitState(DamageProperty dp)
    {
        // Hit reactions are possible only during stun; in the air or on the ground hits never
        // interrupt the boss.
        if (mInternalState == EInternalState.FLY || mInternalState == EInternalState.LAND)
        {
            return false;
        }
        return base.CanChangeToHitState(dp);
    }

    public override bool CanChangeToFrozenState(DamageProperty dp)
    {
        // Freeze applies only on the ground, and only when the base rules also allow it.
        return base.CanChangeToFrozenState(dp) && mInternalState == EInternalState.LAND;
    }

    public override bool CanChangeToStunState(DamageProperty dp)
    {
        // Stun effects from damage follow the same rule: ground phase only, and base rules must
        // agree.
        return base.CanChangeToStunState(dp) && mInternalState == EInternalState.LAND;
    }

    /// <summary>
    /// Returns true when this hp change switched the stun phase. Example with thresholds 250 and
    /// 100, from 1000 hp: hits of 150 and 120 leave 730, and 270 lost exceeds 250, so stun starts
    /// and mLastHp becomes 730; dropping below 630 then ends it. A loss of exactly the threshold
    /// does not count.
    /// </summary>
    public override bool OnHpChange()
    {
        if (mInternalState == EInternalState.FLY || mInternalState == EInternalState.LAND)
        {
            if (mLastHp - Hp > mEnterStunHp)
            {
                // Entering stun lets normal criticals and help attacks stagger the boss, and
                // restarts the damage count.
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

        // The entry branch above returns first, so a single call never both enters and leaves
        // stun.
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
    /// Ends stun after either a timeout in Update or enough damage in OnHpChange: plays the recover
    /// state, returns to the ground phase with a fresh timer, turns staggering off again and
    /// restarts the damage count.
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
        // These five skills share the blunt hit sound; the fireball also spawns an impact effect
        // on the target.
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
        // Enables the body collider for the melee window; OnMeleeAttackEnd disables it again.
        mCollider.SetActive(true);
    }

    public override void OnMeleeAttackEnd()
    {
        base.OnMeleeAttackEnd();
        mCollider.SetActive(false);
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // Shows the shadow and returns false without passing this message to the base; every other
        // message goes to base.HandleMessage.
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

    public override void OnSkillCast()
    {
        // Only the flame skill gets a cast effect, placed 3 units ahead along the dragon's facing.
        if (CurrentSkill == mFlameAttackSkill)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001",
            GetPosition() + entityTransform.TransformDirection(Vector3.forward * 3.0f), 3.0f, true, false, 3.0f);
        }
    }
}
