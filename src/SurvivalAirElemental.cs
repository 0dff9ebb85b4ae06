/*
 * Runs a flying boss that alternates between normal fighting and a damage-driven stun phase, and
 * periodically flies to a thunder point to summon. Init builds the skills and colliders, collects
 * groups of thunder points into the summon skill, hides the shadow, disables gravity and fills a
 * three-entry chance table for special skills. Condition messages steer movement: EMoveToTarget
 * heads for the thunder point once the summon interval has passed, EMoveToPlayer aims at the
 * target or the last saved position, and EShowShadow restores ground movement. Update forces the
 * spike skill out of a long catch, ends the rush after its duration and ends a timed-out stun.
 */
using UnityEngine;
using System;

public class SurvivalAirElemental : Boss
{
    public enum EInternalState
    {
        NORMAL,
        STUN
    }

    /// <summary>
    /// The fist serves the melee skill; the recover collider serves both RecoverAttack and
    /// RushAttack in DoAttack.
    /// </summary>
    private Collider mFistCollider, mRecoverCollider;
    private RangeAttackSkill mThunderBallSkill;
    private RushSkill mCycloneRush;
    private SpikeSkill mSpikeSkill;
    private SurvivalAirElementalInfo mInfo;
    private EInternalState mInternalState;
    private float mStunStateStartTime;
    private int mLastHp;
    private int mEnterStunHp;
    private int mLeaveStunHp;
    private ThunderSummonSkill mThunderSummonSkill;
    /// <summary>
    /// Time of the last summon, set in Init and on EShowShadow; EMoveToTarget compares the time
    /// since then against ThunderSummonInterval.
    /// </summary>
    private float mLastThunderSummonTime;
    private Transform mThunderTransform;
    private GameObject mShadow;
    private GameObject mThunderCamera;
    private GameObject mBossCamera;
    /// <summary>
    /// Position saved when heading for the thunder point; EMoveToPlayer falls back to it when no
    /// target can be found.
    /// </summary>
    private Vector3 mLastPosition;

    public SurvivalAirElemental()
    {
        mCreatureType = ECreatureType.SURVIVAL_AIR_ELEMENTAL;
        mAnimNames = new string[] { "Base.Idle",
                                    "Base.Move",
                                    "Base.Attack",
                                    "Base.BeHit",
                                    "Base.Stun",
                                    "Base.Floating",
                                    "Base.Dead",
                                    "Base.ThunderSummon1",
                                    "Base.ThunderSummon2",
                                    "Base.ThunderSummon3",
                                    " ",
                                    " ",
                                    "Base.Lying",
                                    "Base.GetUp",
                                    "Base.GetDown",
                                    "Base.BeforeStun",
                                    "Base.AfterStun",
                                    "Base.Recover",
                                    "Base.RangeAttack",
                                        "Base.RangePrepare",
                                            " ",
                                    "Base.RushAttack1",
                                    "Base.RushAttack2",
                                    "Base.RushAttack3"};
    }

    public override void Init()
    {
        IsNewState = true;

        base.Init();

        mFistCollider = InitWeaponCollider(BoneName.AirElementalFist, true);
        mRecoverCollider = InitWeaponCollider(BoneName.AirElementalRecover, true);

        // Melee is the normal skill, used whenever ChooseAttackSkill's roll for a special skill
        // fails.
        InitNormalSkill(ESkillType.BossMeleeAttack, Creature.BOSS_MELEE_ATTACK_STATE);

        mThunderBallSkill = InitSkill(ESkillType.BossRangeAttack, AirElemental.RangePrepareState) as RangeAttackSkill;
        mThunderBallSkill.Sound = ESoundName.sound_thunder;

        mThunderSummonSkill = InitSkill(ESkillType.ThunderSummon, null) as ThunderSummonSkill;

        mCycloneRush = InitSkill(ESkillType.RushAttack, Creature.RUSH_ATTACK1_STATE) as RushSkill;
        mCycloneRush.VFXName = "ZB_effect/fx002_longjuanfeng";
        mCycloneRush.Sound = ESoundName.sound_cyclone;

        InitSkill(ESkillType.RecoverAttack, null);

        mSpikeSkill = (SpikeSkill)InitSkill(ESkillType.Spike, AirElemental.AIR_SPIKE_STATE1);

        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        GameObject target = GameObject.FindGameObjectWithTag("AirElementBornMoveTo");
        if(target != null)
        {
              TargetPosition = target.transform.position;
        }
        else
        {
              TargetPosition = LocalPlayer.GetInstance().GetPosition() + Vector3.up;
        }

        mInfo = CreatureParameter.GetInstance().SurvivalAirElemental;
        // Starts at the move-to-target speed; EShowShadow switches to the MOVE_SPEED parameter and
        // EMoveToTarget switches back.
        BaseMoveSpeed = mInfo.MoveToTargetSpeed;

        ConditionStateManager.GetInstance().InitConditionState(this);

        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        // This must run after mThunderSummonSkill is created above, because it fills that skill's
        // transform list.
        InitThunderPosition();

        // The summon timer starts at spawn, so the first trip to the thunder point waits a full
        // ThunderSummonInterval.
        mLastThunderSummonTime = Time.time;

        // The shadow starts hidden and gravity starts off; only EShowShadow turns them back on.
        mShadow = entityTransform.FindChild("chr_shadow_3").gameObject;
        mShadow.SetActive(false);

        LevelSetting setting = GameWorld.GetInstance().LevelSetting;
        mThunderCamera = setting.GetCamera("boss Camera01");
        mBossCamera = setting.GetCamera("Boss Camera");

        mIsUseGravity = false;

        AddSkillState(BOSS_RANGE_ATTACK_STATE);

        AddSkillState(AirElemental.ThunderSummonState1);
        AddSkillState(AirElemental.ThunderSummonState2);
        AddSkillState(AirElemental.ThunderSummonState3);

        AddSkillState(RUSH_ATTACK1_STATE);
        AddSkillState(RUSH_ATTACK2_STATE);
        AddSkillState(RUSH_ATTACK3_STATE);

        AddSkillState(AirElemental.AIR_SPIKE_STATE1);
        AddSkillState(AirElemental.AIR_SPIKE_STATE2);
        AddSkillState(AirElemental.AIR_SPIKE_STATE3);

        // Table used by GetRandomSkill in ChooseAttackSkill, pairing each special skill with its
        // tuned chance; melee is not in it.
        mSkillChanceArray = new SkillChanceData[3];
        mSkillChanceArray[0].chance = mInfo.ThunderBallChance;
        mSkillChanceArray[0].skill = mThunderBallSkill;
        mSkillChanceArray[1].chance = mInfo.CycloneRushChance;
        mSkillChanceArray[1].skill = mCycloneRush;
        mSkillChanceArray[2].chance = mInfo.SpikeChance;
        mSkillChanceArray[2].skill = mSpikeSkill;

        // Uses the audio events of the plain AIR_ELEMENTAL type.
        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(ECreatureType.AIR_ELEMENTAL);
    }

    /// <summary>
    /// The ThunderPosition object must have children named "1" to childCount. Each becomes one
    /// Transform array, appended in name order; for example, "1" with 3 points and "2" with 4
    /// points add arrays of length 3 and then 4.
    /// </summary>
    public void InitThunderPosition()
    {
        GameObject thunderPositions = GameObject.FindGameObjectWithTag("ThunderPosition");
        mThunderTransform = thunderPositions.transform;
        int count = thunderPositions.transform.childCount;
        for (int i = 1; i <= count; i++)
        {
            Transform list = thunderPositions.transform.FindChild(i.ToString());
            Transform[] thunderTransform = new Transform[list.childCount];
            for (int j = 0; j < list.childCount; j++)
            {
                thunderTransform[j] = list.GetChild(j);
            }
            mThunderSummonSkill.mTransformsList.Add(thunderTransform);
        }
    }

    public override void Update()
    {
        base.Update();

        // Example: AttackInterval 2 and SkillTimeInCatch 3 switch a catch to the spike state once
        // more than 5 s have passed since mLastAttackTime.
        if (mState == Creature.CATCH_STATE && Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            SetState(mSpikeSkill.mCreatureState, true);
        }
        else if (mState == Creature.RUSH_ATTACK2_STATE && Time.time - StateStartTime > mCycloneRush.Duration)
        {
            SetState(Creature.RUSH_ATTACK3_STATE, true);
        }

        // Timed stun exit, guarded the same way as in the Archmage: not in the floating-to-get-up
        // sequence and only while playing.
        if (mInternalState == EInternalState.STUN && Time.time - mStunStateStartTime > mInfo.StunTime && !isInFloatingToGetUpState() && InPlayingState())
        {
            LeaveStun();
        }
    }

    /// <summary>
    /// Empty override, so the base OnMeleeAttack does not run for this boss.
    /// </summary>
    public override void OnMeleeAttack()
    {
    }

    /// <summary>
    /// Routes each skill to its collider; RushAttack reuses the recover collider, and other types
    /// do nothing.
    /// </summary>
    public override void DoAttack(ESkillType skill)
    {
        if (skill == ESkillType.BossMeleeAttack)
        {
            DoAttack(mSkillList[skill], mFistCollider);
        }
        else if (skill == ESkillType.RecoverAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
        else if (skill == ESkillType.RushAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
    }

    /// <summary>
    /// In NORMAL the boss never floats; only in STUN does the base rule decide.
    /// </summary>
    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        if (mInternalState == EInternalState.NORMAL)
        {
            return false;
        }

        return base.CanChangeToFloatingState(dp);
    }

    /// <summary>
    /// Hit reactions are likewise ignored in NORMAL.
    /// </summary>
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        if (mInternalState == EInternalState.NORMAL)
        {
            return false;
        }

        return base.CanChangeToHitState(dp);
    }

    public override bool OnHpChange()
    {
        // Example: mLastHp 2000, mEnterStunHp 300; falling to 1650 (350 lost) enters STUN and sets
        // mLastHp to 1650. Exactly 300 lost is not enough.
        if (mInternalState == EInternalState.NORMAL && mLastHp - Hp > mEnterStunHp)
        {
            StartStun();
            mInternalState = EInternalState.STUN;
            mStunTime = 999;
            mIsHitOnNormalCritical = true;
            mIsHitOnHelpAttack = true;
            mStunStateStartTime = Time.time;
            mLastHp = Hp;
            return true;
        }

        // Leaving early on damage is held back while getting down, lying or getting up; mLastHp is
        // not touched, so the damage still counts on the next check.
        if (mInternalState == EInternalState.STUN && mLastHp - Hp > mLeaveStunHp)
        {
            if (mState != Creature.GET_DOWN_STATE
                && mState != Creature.LYING_STATE
                && mState != Creature.GET_UP_STATE)
            {
                LeaveStun();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Forces RECOVER_STATE with an effect 3.5 units above the boss, returns to NORMAL and resets
    /// mLastHp so the next stun needs a fresh burst of damage.
    /// </summary>
    public void LeaveStun()
    {
        SetState(Creature.RECOVER_STATE, true);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Recovery", GetTransform(), Vector3.up * 3.5f, GetTransform().forward, 3f, true);

        mInternalState = EInternalState.NORMAL;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    /// <summary>
    /// Both exit conditions together, without the state guards applied in Update and OnHpChange.
    /// </summary>
    public override bool IsLoseStunHPorTimeUp()
    {
        return mInternalState == EInternalState.STUN && (mLastHp - Hp > mLeaveStunHp || Time.time - mStunStateStartTime > mInfo.StunTime);
    }

    public override int GetRangeAttackAnim()
    {
        return 18;
    }

    public float GetRangeAttackInterval()
    {
        return mInfo.RangeAttackInterval;
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // The base handler gets the message first.
        if (base.HandleMessage(message))
        {
            return true;
        }

        if (message == EConditionMessage.ELeaveStun)
        {
            LeaveStun();
            return true;
        }

        if (message == EConditionMessage.EMoveToTarget)
        {
            // Acts only once ThunderSummonInterval has passed since the last summon; before that
            // it returns false and leaves the state unchanged.
            if (Time.time - mLastThunderSummonTime > mInfo.ThunderSummonInterval)
            {
                BaseMoveSpeed = mInfo.MoveToTargetSpeed;
                SetShadowEnable(false);
                TargetPosition = mThunderTransform.position;
                SetState(Creature.MOVE_TO_TARGET_STATE, true);
                // Saved so that EMoveToPlayer can return here if no target exists.
                mLastPosition = GetPosition();
                return true;
            }
            return false;
        }

        // Gets a target if none is held, aims 0.5 above it or above mLastPosition, and still
        // returns false after setting TargetPosition.
        if (message == EConditionMessage.EMoveToPlayer)
        {
            SetShadowEnable(false);

            if (mTarget == null)
            {
                mTarget = GetTarget(true);
            }
            if (mTarget == null)
            {
                TargetPosition = mLastPosition;
            }
            else
            {
                TargetPosition = mTarget.GetPosition();
            }
            TargetPosition += Vector3.up * 0.5f;

            return false;
        }

        // Landing: normal speed, summon timer restarted, shadow shown, layer set to ENEMY and
        // gravity on; the handler then falls through to return false.
        if (message == EConditionMessage.EShowShadow)
        {
            BaseMoveSpeed = GetParam(EParamName.MOVE_SPEED);
            mLastThunderSummonTime = Time.time;
            SetShadowEnable(true);

            entityObject.layer = PhysicsLayer.ENEMY;

            mIsUseGravity = true;
        }

        return false;
    }

    public override void SetShadowEnable(bool enable)
    {
        mShadow.SetActive(enable);
    }

    /// <summary>
    /// Unlike the Archmage, the hit sound plays on the boss itself, for these five skill types.
    /// </summary>
    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.BossMeleeAttack
            || skillType == ESkillType.BossRangeAttack
            || skillType == ESkillType.RushAttack
            || skillType == ESkillType.ThunderSummon
            || skillType == ESkillType.RecoverAttack)
        {
            PlaySound(ESoundName.sound_hit_blunt);
        }
    }

    public override void ChooseAttackSkill()
    {
        // Rolls only when the choose timer is ready; with SkillUseProbality 0.3, about 30% of
        // choices take a weighted special skill and the rest take melee.
        if (mChooseSkillTimer.Ready2())
        {
            if (UnityEngine.Random.value < SkillUseProbality)
            {
                CurrentSkill = GetRandomSkill(mSkillChanceArray);
            }
            else
            {
                CurrentSkill = mNormalSkill;
            }
        }
    }

    public override void OnSkillCast()
    {
        // The magic-ready effect appears at the boss's position for the three special skills only,
        // not for melee.
        if (CurrentSkill == mSpikeSkill || CurrentSkill == mThunderBallSkill || CurrentSkill == mCycloneRush)
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", GetPosition(), 3f, true, false, 2f);
        }
    }
}
