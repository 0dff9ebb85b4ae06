/*
 * Runs the survival Archmage: the same damage-driven NORMAL/STUN phases, teleporting and stun
 * recovery, plus a black hole skill. Init reuses the static states declared on Archmage, points
 * the black hole at the object tagged blackhole and fills a four-entry chance table. CastSkill
 * picks from that table through GetRandomSkill, so every skill, cyclone included, has its own
 * tuned chance. LeaveStun resets mLastHp so each phase counts damage afresh, and ETryTeleport
 * moves the boss to a teleporter other than the current one when there are at least two.
 */
using UnityEngine;
using System;

public class SurvivalArchmage : Boss
{
    public enum EInternalState
    {
        NORMAL,
        STUN
    }

    private Collider mLightingRayCollider, mRecoverCollider;
    private SurvivalArchmageEnemyInfo mInfo;
    /// <summary>
    /// NORMAL blocks hit and floating reactions; STUN allows them and raises both hit flags.
    /// </summary>
    private EInternalState mInternalState;
    private float mStunStateStartTime;
    /// <summary>
    /// HP at the start of the current phase; damage counted against the thresholds is mLastHp - Hp.
    /// </summary>
    private int mLastHp;
    /// <summary>
    /// Fixed in Init as truncated fractions of the HP at that time; for example, Hp 800 and
    /// HpLeaveStun 0.125 give 100.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;
    private Transform[] mTeleporterTransforms;
    public Transform mCurrentTeleporterTransform;
    public LightingRaySkill mLightingRaySkill;
    private SpikeSkill mSpikeSkill;
    private ArchmageCycloneSkill mCycloneSkill;
    private BlackHoleSkill mBlackHoleSkill;

    public SurvivalArchmage()
    {
        mCreatureType = ECreatureType.SURVIVAL_ARCHMAGE;
        mAnimNames = new string[] { "Base.Idle",
                                    "Base.Move",
                                    "Base.Attack",
                                    "Base.BeHit",
                                    "Base.Stun",
                                    "Base.Floating",
                                    "Base.Dead",
                                    "Base.LightingRay1",
                                    "Base.LightingRay2",
                                    "Base.LightingRay3",
                                    "Base.Cyclone",
                                    " ",
                                    "Base.Lying",
                                    "Base.GetUp",
                                    "Base.GetDown",
                                    "Base.BeforeStun",
                                    "Base.AfterStun",
                                    "Base.Recover",
                                    "Base.Spike1",
                                    "Base.Spike2",
                                    "Base.Spike3",
                                  };
    }

    public override void Init()
    {
        IsNewState = true;

        base.Init();

        mLightingRayCollider = InitWeaponCollider(BoneName.ArchmageLightingRay, false);
        mRecoverCollider = InitWeaponCollider(BoneName.ArchmageRecover, true);

        mLightingRaySkill = InitSkill(ESkillType.LightingRay, null) as LightingRaySkill;
        // The ray collider's object starts deactivated after being handed to the skill.
        mLightingRaySkill.mCollider = mLightingRayCollider.gameObject;
        mLightingRaySkill.mCollider.SetActive(false);

        mSpikeSkill = InitSkill(ESkillType.Spike, null) as SpikeSkill;

        mCycloneSkill = InitSkill(ESkillType.Cyclone, null) as ArchmageCycloneSkill;

        // Reached later through mSkillList in DoAttack.
        InitSkill(ESkillType.RecoverAttack, null);

        mBlackHoleSkill = InitSkill(ESkillType.BlackHole, null) as BlackHoleSkill;

        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        mInfo = CreatureParameter.GetInstance().SurvivalArchmage;

        ConditionStateManager.GetInstance().InitConditionState(this);

        mLastHp = Hp;
        // Computed after base.Init, so they scale with the HP the base set.
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        InitTeleporter();

        GameObject target = GameObject.FindGameObjectWithTag("ArchmageBornMoveTo");

        if(target != null)
        {
            TargetPosition = target.transform.position;
        }
        else
        {
            TargetPosition = LocalPlayer.GetInstance().GetPosition();
        }

        // The object tagged blackhole must exist, because its transform is read directly.
        mBlackHoleSkill.Position = GameObject.FindGameObjectWithTag("blackhole").transform;

        // Same shared static state objects that Archmage registers, plus the black hole states it
        // leaves out.
        AddSkillState(Archmage.LightingRayState1);
        AddSkillState(Archmage.LightingRayState2);
        AddSkillState(Archmage.LightingRayState3);

        AddSkillState(Archmage.CycloneState1);
        AddSkillState(Archmage.CycloneState);
        AddSkillState(Archmage.CycloneState3);

        AddSkillState(SPIKE_STATE1);
        AddSkillState(SPIKE_STATE2);
        AddSkillState(SPIKE_STATE3);

        AddSkillState(Archmage.BLACK_HOLE_STATE1);
        AddSkillState(Archmage.BLACK_HOLE_STATE2);
        AddSkillState(Archmage.BLACK_HOLE_STATE3);

        // Four chances read from tuning, in the same order as the skills; GetRandomSkill in
        // CastSkill chooses from them.
        mSkillChanceArray = new SkillChanceData[4];
        mSkillChanceArray[0].chance = mInfo.LightingRayAttackChance;
        mSkillChanceArray[0].skill = mLightingRaySkill;
        mSkillChanceArray[1].chance = mInfo.SpikeAttackChance;
        mSkillChanceArray[1].skill = mSpikeSkill;
        mSkillChanceArray[2].chance = mInfo.CycloneAttackChance;
        mSkillChanceArray[2].skill = mCycloneSkill;
        mSkillChanceArray[3].chance = mInfo.BlackHoleChance;
        mSkillChanceArray[3].skill = mBlackHoleSkill;

        // Uses the plain ARCHMAGE audio events.
        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(ECreatureType.ARCHMAGE);
    }

    /// <summary>
    /// Gathers the tagged teleporters once, at Init.
    /// </summary>
    public void InitTeleporter()
    {
        GameObject[] arr = GameObject.FindGameObjectsWithTag("Teleporter");

        mTeleporterTransforms = new Transform[arr.Length];

        for (int i = 0; i < arr.Length; i++ )
        {
            mTeleporterTransforms[i] = arr[i].transform;
        }
    }

    public override void Update()
    {
        base.Update();

        // Stun times out only outside the floating-to-get-up sequence and while playing; otherwise
        // it is checked again next frame.
        if (mInternalState == EInternalState.STUN && Time.time - mStunStateStartTime > mInfo.StunTime && !isInFloatingToGetUpState() && InPlayingState())
        {
            LeaveStun();
        }
    }

    public override void DoAttack(ESkillType skill)
    {
        // Only the recover attack has a collider routed here.
        if (skill == ESkillType.RecoverAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
    }

    /// <summary>
    /// No floating while NORMAL.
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
    /// No hit reaction while NORMAL.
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
        // Example: mLastHp 1200, mEnterStunHp 240; falling to 950 (250 lost) enters STUN and sets
        // mLastHp to 950.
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

        // A large enough loss in STUN leaves it early, except while getting down, lying or getting
        // up.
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
    /// Recovery always resets the phase, the hit flags and mLastHp together.
    /// </summary>
    public void LeaveStun()
    {
        SetState(Creature.RECOVER_STATE, true);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_arcmage_firepillar", GetTransform(), Vector3.zero, GetTransform().forward, 3f, true);

        mInternalState = EInternalState.NORMAL;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    public override void CastSkill(EActState actState = EActState.NONE)
    {
        // The chosen skill's own creature state is entered directly, followed by the casting
        // effect 3 units ahead.
        ICharacterSkill skill = GetRandomSkill(mSkillChanceArray);
        SetState(skill.mCreatureState, true);

        VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", GetPosition() + entityTransform.TransformDirection(Vector3.forward * 3f), 3f, true, false, 2f);
    }

    /// <summary>
    /// If the roll lands on the current teleporter it steps once to the next index, wrapping; with
    /// a single teleporter the current one comes back.
    /// </summary>
    public Transform GetRandomTeleporter()
    {
        int index = UnityEngine.Random.Range(0, mTeleporterTransforms.Length);
        if (mTeleporterTransforms[index] == mCurrentTeleporterTransform)
        {
            index = (index + 1) % mTeleporterTransforms.Length;
        }
        return mTeleporterTransforms[index];
    }

    public override void StartAttack()
    {
        CastSkill();
    }

    /// <summary>
    /// Damage exit or time exit, with no state guards.
    /// </summary>
    public override bool IsLoseStunHPorTimeUp()
    {
        return mInternalState == EInternalState.STUN && (mLastHp - Hp > mLeaveStunHp || Time.time - mStunStateStartTime > mInfo.StunTime);
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // Base handling wins.
        if (base.HandleMessage(message))
        {
            return true;
        }

        if (message == EConditionMessage.ELeaveStun)
        {
            LeaveStun();
            return true;
        }

        // Uses the shared Archmage.TeleportState after aiming TargetPosition at the chosen
        // teleporter.
        if (message == EConditionMessage.ETryTeleport)
        {
            mCurrentTeleporterTransform = GetRandomTeleporter();
            TargetPosition = mCurrentTeleporterTransform.position;
            SetState(Archmage.TeleportState, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The blunt sound plays on the target for the four skill types; black hole hits make no sound
    /// here.
    /// </summary>
    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.LightingRay
             || skillType == ESkillType.Spike
             || skillType == ESkillType.Cyclone
             || skillType == ESkillType.RecoverAttack)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
    }
}
