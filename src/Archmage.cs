/*
 * Drives a two-phase boss that ignores hit and floating reactions until enough damage lands within
 * one phase, which tips it into a stun phase. It recovers when a timeout passes or a second burst
 * of damage lands. Init wires up the colliders and skills, reads tuning from CreatureParameter,
 * fixes both HP thresholds from the HP at that point, finds teleporters by tag and registers the
 * shared static skill states. OnHpChange moves NORMAL to STUN; OnHpChange, Update and the
 * ELeaveStun message all return it through LeaveStun, which resets mLastHp so each phase counts
 * damage from zero. Attacks start in CastSkill with a cumulative random roll, and ETryTeleport
 * sends the boss to a teleporter other than the current one when there are at least two.
 */
using UnityEngine;
using System;

public class Archmage : Boss
{
    /// <summary>
    /// Phase flag kept beside the base state machine: NORMAL blocks hit and floating reactions, and
    /// STUN lets them through and raises both hit flags.
    /// </summary>
    public enum EInternalState
    {
        NORMAL,
        STUN
    }

    private Collider mLightingRayCollider, mRecoverCollider;
    private ArchmageEnemyInfo mInfo;
    private EInternalState mInternalState;
    /// <summary>
    /// Time.time when STUN began; Update and IsLoseStunHPorTimeUp compare the time since then
    /// against mInfo.StunTime.
    /// </summary>
    private float mStunStateStartTime;
    /// <summary>
    /// HP at the start of the current phase, so damage taken in a phase is mLastHp - Hp; it is
    /// reset on every phase change.
    /// </summary>
    private int mLastHp;
    /// <summary>
    /// Thresholds in HP points, fixed once in Init as a fraction of the HP at that time; for
    /// example, Hp 1000 and HpEnterStun 0.2 give 200.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;
    private Transform[] mTeleporterTransforms;
    /// <summary>
    /// Teleporter chosen last; GetRandomTeleporter steps past it so the boss does not teleport in
    /// place.
    /// </summary>
    public Transform mCurrentTeleporterTransform;
    public LightingRaySkill mLightingRaySkill;
    private SpikeSkill mSpikeSkill;
    private ArchmageCycloneSkill mCycloneSkill;

    public Archmage()
    {
        mCreatureType = ECreatureType.ARCHMAGE;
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

    /// <summary>
    /// These are static, so one object of each state is shared by every creature that registers it;
    /// SurvivalArchmage adds these same objects.
    /// </summary>
    public static CreatureState LightingRayState1 = new LightingRayAttackState1();
    public static LightingRayAttackState2 LightingRayState2 = new LightingRayAttackState2();
    public static CreatureState LightingRayState3 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.ATTACK3, IsAttackState = true };

    public static CreatureState CycloneState1 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.DODGE, IsAttackState = true };
    public static CycloneAttackState CycloneState = new CycloneAttackState();
    public static CreatureState CycloneState3 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.THROW_ATTACK3, IsAttackState = true };

    /// <summary>
    /// Entered from HandleMessage on ETryTeleport, after TargetPosition has been set to the chosen
    /// teleporter.
    /// </summary>
    public static TeleportState TeleportState = new TeleportState();

    public static CreatureState BLACK_HOLE_STATE1 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.DODGE, IsAttackState = true };
    public static BlackHoleAttackState BLACK_HOLE_STATE2 = new BlackHoleAttackState();
    public static CreatureState BLACK_HOLE_STATE3 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.THROW_ATTACK3, IsAttackState = true };

    public override void Init()
    {
        IsNewState = true;

        base.Init();

        mLightingRayCollider = InitWeaponCollider(BoneName.ArchmageLightingRay, false);
        mRecoverCollider = InitWeaponCollider(BoneName.ArchmageRecover, true);

        // The ray collider's GameObject is handed to the skill and deactivated here, so it deals
        // no hits until something activates it.
        mLightingRaySkill = InitSkill(ESkillType.LightingRay, null) as LightingRaySkill;
        mLightingRaySkill.mCollider = mLightingRayCollider.gameObject;
        mLightingRaySkill.mCollider.SetActive(false);

        mSpikeSkill = InitSkill(ESkillType.Spike, null) as SpikeSkill;

        mCycloneSkill = InitSkill(ESkillType.Cyclone, null) as ArchmageCycloneSkill;

        // RecoverAttack is not kept in a field; DoAttack reaches it through mSkillList.
        InitSkill(ESkillType.RecoverAttack, null);

        // Both hit flags start false and are raised only for the STUN phase, in OnHpChange.
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        mInfo = CreatureParameter.GetInstance().BossArchmage;

        ConditionStateManager.GetInstance().InitConditionState(this);

        // The thresholds use Hp as base.Init left it, and the int cast truncates; for example,
        // 0.15 * 999 = 149.85 becomes 149.
        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        InitTeleporter();

        // Spawn walk target is the tagged marker if one exists, otherwise the local player's
        // position.
        GameObject target = GameObject.FindGameObjectWithTag("ArchmageBornMoveTo");

        if(target != null)
        {
            TargetPosition = target.transform.position;
        }
        else
        {
            TargetPosition = LocalPlayer.GetInstance().GetPosition();
        }

        // Registers the nine lightning, cyclone and spike states; this boss registers no black
        // hole states.
        AddSkillState(LightingRayState1);
        AddSkillState(LightingRayState2);
        AddSkillState(LightingRayState3);

        AddSkillState(CycloneState1);
        AddSkillState(CycloneState);
        AddSkillState(CycloneState3);

        AddSkillState(SPIKE_STATE1);
        AddSkillState(SPIKE_STATE2);
        AddSkillState(SPIKE_STATE3);
    }

    /// <summary>
    /// Collects every object tagged Teleporter at the time of the call; an empty scene gives an
    /// empty array.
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

        // Timed exit: once StunTime has passed, stun ends only outside the floating-to-get-up
        // sequence and while InPlayingState holds; otherwise the check repeats each frame.
        if (mInternalState == EInternalState.STUN && Time.time - mStunStateStartTime > mInfo.StunTime && !isInFloatingToGetUpState() && InPlayingState())
        {
            LeaveStun();
        }
    }

    /// <summary>
    /// Only RecoverAttack is routed here, through the recover collider; other skill types do
    /// nothing in this override.
    /// </summary>
    public override void DoAttack(ESkillType skill)
    {
        if (skill == ESkillType.RecoverAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
    }

    /// <summary>
    /// In NORMAL the boss never enters the floating state; only in STUN does the base rule decide.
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
    /// Same gate for hit reactions: ignored in NORMAL, left to the base in STUN.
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
        // Example: mLastHp 1000, mEnterStunHp 200; falling to 790 (210 lost) enters STUN and sets
        // mLastHp to 790. The loss must be strictly greater, so exactly 200 is not enough.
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

        // With mLeaveStunHp 100, dropping below 690 leaves STUN unless the boss is getting down,
        // lying or getting up; mLastHp stays as it was, so a later HP change or Update's timeout
        // can still end it.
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
    /// Forces RECOVER_STATE with a fire pillar effect, returns to NORMAL, lowers the hit flags and
    /// resets mLastHp, so the next stun needs a fresh mEnterStunHp of damage.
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
        // The chances are cumulative: with LightingRay 0.3 and Spike 0.25, p <= 0.3 gives
        // lightning, p <= 0.55 gives spike and anything above gives cyclone. Cyclone takes the
        // remainder and reads no chance of its own.
        float p = UnityEngine.Random.value;
        if (p <= mInfo.LightingRayAttackChance)
        {
            SetState(LightingRayState1, true);
        }
        else if (p <= mInfo.LightingRayAttackChance + mInfo.SpikeAttackChance)
        {
            SetState(SPIKE_STATE1, true);
        }
        else
        {
            SetState(CycloneState1, true);
        }

        // The casting effect appears 3 units ahead of the boss's facing, whichever skill was
        // chosen.
        VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", GetPosition() + entityTransform.TransformDirection(Vector3.forward * 3f), 3f, true, false, 2f);
    }

    /// <summary>
    /// Example with 3 teleporters and the current one at index 1: a roll of 1 steps to 2, and rolls
    /// of 0 or 2 stand. With a single teleporter the current one is returned.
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

    /// <summary>
    /// Every attack start goes through the random pick in CastSkill.
    /// </summary>
    public override void StartAttack()
    {
        CastSkill();
    }

    /// <summary>
    /// Combines the damage exit and the time exit, without the state guards that Update and
    /// OnHpChange apply.
    /// </summary>
    public override bool IsLoseStunHPorTimeUp()
    {
        return mInternalState == EInternalState.STUN && (mLastHp - Hp > mLeaveStunHp || Time.time - mStunStateStartTime > mInfo.StunTime);
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        // The base handler runs first; this class only acts on messages the base leaves unhandled.
        if (base.HandleMessage(message))
        {
            return true;
        }

        if (message == EConditionMessage.ELeaveStun)
        {
            LeaveStun();
            return true;
        }

        if (message == EConditionMessage.ETryTeleport)
        {
            mCurrentTeleporterTransform = GetRandomTeleporter();
            TargetPosition = mCurrentTeleporterTransform.position;
            SetState(TeleportState, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The blunt hit sound plays on the target, not on the boss, and only for these four skill
    /// types.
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
