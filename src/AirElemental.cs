/*
 * Drives a flying boss with two phases. In the normal phase it ignores hit and floating reactions;
 * it enters a stun phase after losing a set share of the HP it has at Init. Init registers the
 * skills and states, reads tuning from CreatureParameter and builds the thunder summon spawn
 * lists. Update times the catch, rush and stun exits, while OnHpChange and LeaveStun switch the
 * phase and reset the HP snapshot both thresholds measure from. HandleMessage sends the boss to
 * the thunder point, back to the player and then down to the ground, where shadow, layer and
 * gravity are restored.
 */
using System;
using UnityEngine;

public class AirElemental : Boss
{
    public AirElemental()
	{		
		mCreatureType = ECreatureType.AIR_ELEMENTAL;
		
        mAnimNames = new string[]{"Base.Idle","Base.Move","Base.Attack","Base.BeHit","Base.Stun","Base.Floating","Base.Dead",
                                    "Base.ThunderSummon1","Base.ThunderSummon2","Base.ThunderSummon3"," ",
                                    " ","Base.Lying","Base.GetUp","Base.GetDown", "Base.BeforeStun", "Base.AfterStun", "Base.Recover",
                                    "Base.RangeAttack", "Base.RangePrepare", " ", "Base.RushAttack1", "Base.RushAttack2",
                                    "Base.RushAttack3"};
	}
    private UnityEngine.Collider mFistCollider;
    private UnityEngine.Collider mRecoverCollider;

    private RangeAttackSkill mThunderBallSkill;
    private RushSkill mCycloneRush;

    private AirElementalInfo mInfo;
    /// <summary>
    /// NORMAL blocks hit and floating reactions; STUN allows them and turns on critical and
    /// help-attack hits.
    /// </summary>
    private EInternalState mInternalState = EInternalState.NORMAL;
    private float mStunStateStartTime = 0f;
    /// <summary>
    /// HP snapshot that both stun thresholds compare against; reset on entering and leaving stun,
    /// so HP lost is counted from the last phase change.
    /// </summary>
    private int mLastHp;
    /// <summary>
    /// Absolute HP amounts, computed once in Init from the HP at that moment.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;
    private ThunderSummonSkill mThunderSummonSkill;
    private float mLastThunderSummonTime = 0f;
    private Transform mThunderTransform;
    private GameObject mShadow;
    private GameObject mThunderCamera;
    private GameObject mBossCamera;

    /// <summary>
    /// Static, so these state objects are shared by every AirElemental instance; the three thunder
    /// summon states are registered as skill states in Init.
    /// </summary>
    public static CreatureState ThunderSummonState1 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.ATTACK1, IsAttackState = true};
    public static CreatureState ThunderSummonState2 = new ThunderSummonState();
    public static CreatureState ThunderSummonState3 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.ATTACK3, IsAttackState = true };
    /// <summary>
    /// Invincible lead-in to the thunder ball; when its animation ends it moves on to
    /// BOSS_RANGE_ATTACK_STATE. Both the thunder ball skill and the catch timeout in Update enter
    /// it.
    /// </summary>
    public static CreatureState RangePrepareState = new CreaturePlayAnimState() { mAnim = ECreatureAnim.THROW_ATTACK2, mNextState = Creature.BOSS_RANGE_ATTACK_STATE, mIsInvincible = true};
    public static CreatureState AIR_SPIKE_STATE1 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.ATTACK1, IsAttackState = true };
    public static SpikeAttackState2 AIR_SPIKE_STATE2 = new SpikeAttackState2() { mAnim = ECreatureAnim.ATTACK2, mSkillType = ESkillType.Spike };
    public static CreatureState AIR_SPIKE_STATE3 = new CreaturePlayAnimState() { mAnim = ECreatureAnim.ATTACK3, IsAttackState = true};
    /// <summary>
    /// Position when leaving for the thunder point, used as the return target if no player target
    /// is found.
    /// </summary>
    private Vector3 mLastPosition;

    public enum EInternalState
    {
        NORMAL,
        STUN,
    }

	public override void Init()
	{
        IsNewState = true;
		base.Init();

        // The fist collider serves the melee skill; the recover collider serves both the recover
        // attack and the cyclone rush, see DoAttack.
        mFistCollider = InitWeaponCollider(BoneName.AirElementalFist, true);
        mRecoverCollider = InitWeaponCollider(BoneName.AirElementalRecover, true);
        InitNormalSkill(ESkillType.BossMeleeAttack, Creature.BOSS_MELEE_ATTACK_STATE);
        mThunderBallSkill = InitSkill(ESkillType.BossRangeAttack, RangePrepareState) as RangeAttackSkill;
        mThunderBallSkill.Sound = ESoundName.sound_thunder;
        // Bound to a null state; its spawn lists are filled by InitThunderPosition below, which
        // needs this skill to exist first.
        mThunderSummonSkill = InitSkill(ESkillType.ThunderSummon, null) as ThunderSummonSkill;
        mCycloneRush = InitSkill(ESkillType.RushAttack, Creature.RUSH_ATTACK1_STATE) as RushSkill;
        mCycloneRush.VFXName = "ZB_effect/fx002_longjuanfeng";
        mCycloneRush.Sound = ESoundName.sound_cyclone;
        InitSkill(ESkillType.RecoverAttack, null);
        mIsHitOnNormalCritical = false;
		mIsHitOnHelpAttack = false;
		
		IsAttackOnIdleTimeOut = true;

        // Entry target is a scene object tagged AirElementBornMoveTo, else one unit above the
        // local player.
        GameObject go = GameObject.FindGameObjectWithTag("AirElementBornMoveTo");
        if (go != null)
        {
            TargetPosition = go.transform.position;
        }
        else
        {
            TargetPosition = LocalPlayer.GetInstance().GetPosition() + Vector3.up;
        }

        mInfo = CreatureParameter.GetInstance().BossAirElemental;
        BaseMoveSpeed = mInfo.MoveToTargetSpeed;
        ConditionStateManager.GetInstance().InitConditionState(this);
        mLastHp = Hp;
        // Example: with 1000 HP here, HpEnterStun 0.2 and HpLeaveStun 0.1, stun starts after
        // losing more than 200 HP and ends early after losing more than 100 more.
        mEnterStunHp = (int) (mInfo.HpEnterStun*Hp);
        mLeaveStunHp = (int) (mInfo.HpLeaveStun*Hp);
        InitThunderPosition();
        // Starting the timer here makes the first thunder summon wait a full
        // ThunderSummonInterval.
        mLastThunderSummonTime = Time.time;
        // Shadow and gravity stay off while the boss is airborne; the EShowShadow message turns
        // both back on.
        mShadow = entityTransform.FindChild("chr_shadow_3").gameObject;
        mShadow.SetActive(false);
        LevelSetting setting = GameWorld.GetInstance().LevelSetting;
        // The first camera is used for the trip to the thunder point, the second for the return to
        // the player.
        mThunderCamera = setting.GetCamera("boss Camera01");
        mBossCamera = setting.GetCamera("Boss Camera");
        mIsUseGravity = false;

        AddSkillState(Creature.BOSS_RANGE_ATTACK_STATE);
        AddSkillState(ThunderSummonState1);
        AddSkillState(ThunderSummonState2);
        AddSkillState(ThunderSummonState3);
        AddSkillState(Creature.RUSH_ATTACK1_STATE);
        AddSkillState(Creature.RUSH_ATTACK2_STATE);
        AddSkillState(Creature.RUSH_ATTACK3_STATE);
    }

    /// <summary>
    /// Expects a scene object tagged ThunderPosition whose children are named 1 to N. The children
    /// of each numbered child become one array of spawn transforms, added to the thunder summon
    /// skill in name order.
    /// </summary>
    public void InitThunderPosition()
    {
        GameObject o = GameObject.FindGameObjectWithTag("ThunderPosition");
        mThunderTransform = o.transform;
        int childCount = o.transform.childCount;
        for (int i = 1; i <= childCount; i++ )
        {
            Transform t = o.transform.FindChild(i.ToString());
            Transform[] list = new Transform[t.childCount];
            for (int j = 0; j < t.childCount; j++)
            {
                list[j] = t.GetChild(j);
            }
            mThunderSummonSkill.mTransformsList.Add(list);
        } 
    }

    public override void Update()
    {
        base.Update();
        // During a catch, once AttackInterval plus SkillTimeInCatch has passed since the last
        // attack, it breaks out into the thunder ball lead-in.
        if (mState == Creature.CATCH_STATE && Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            SetState(RangePrepareState);
        }
        else if (mState == Creature.RUSH_ATTACK2_STATE && Time.time - StateStartTime > mCycloneRush.Duration)
        {
            // The middle rush stage is ended by time: after mCycloneRush.Duration seconds the
            // final stage starts.
            SetState(Creature.RUSH_ATTACK3_STATE);
        }

        // Timed stun exit. It waits while the boss is floating or getting up, and while it is not
        // in a playing state.
        if (mInternalState == EInternalState.STUN && Time.time - mStunStateStartTime > mInfo.StunTime && !isInFloatingToGetUpState() && InPlayingState())
        {
            LeaveStun();            
        }
    }

    /// <summary>
    /// Left empty, so a melee swing spawns no effect from this hook.
    /// </summary>
    public override void OnMeleeAttack()
    {

    }

    public override void DoAttack(ESkillType skill)
    {
        // Only these three skills hit through a collider here; the thunder ball and thunder summon
        // types fall through with no hit check.
        if(skill==ESkillType.BossMeleeAttack)
        {
            DoAttack(mSkillList[skill], mFistCollider);
        }
        else if(skill==ESkillType.RecoverAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
        else if(skill==ESkillType.RushAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        // In the normal phase, hits never push the boss into floating or hit reactions; the base
        // rule applies only during stun.
        if (mInternalState == EInternalState.NORMAL)
        {
            return false;
        }

        return base.CanChangeToFloatingState(dp);
    }

    public override bool CanChangeToHitState(DamageProperty dp)
    {
        if (mInternalState == EInternalState.NORMAL)
        {
            return false;
        }

        return base.CanChangeToHitState(dp);
    }

    /// <summary>
    /// Returns true when the phase changed. Entering stun needs more than mEnterStunHp lost since
    /// the snapshot. Leaving needs more than mLeaveStunHp lost and is refused while the boss is
    /// getting down, lying or getting up.
    /// </summary>
    public override bool OnHpChange()
    {
        if (mInternalState == EInternalState.NORMAL && mLastHp - Hp > mEnterStunHp)
        {
            StartStun();
            mInternalState = EInternalState.STUN;
            // A large value; the timed exit used by this class is mInfo.StunTime, checked in
            // Update.
            mStunTime = 999;
            mIsHitOnNormalCritical = true;
            mIsHitOnHelpAttack = true;
            mStunStateStartTime = Time.time;
            mLastHp = Hp;
            return true;
        }
        else if(mInternalState==EInternalState.STUN && mLastHp-Hp>mLeaveStunHp)
        {
            if (mState != Creature.GET_DOWN_STATE && mState != Creature.LYING_STATE && mState != Creature.GET_UP_STATE)
            {
                LeaveStun();
                return true;       
            }            
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Shared exit for the timer, the HP loss and the ELeaveStun message: plays the recover state
    /// and effect, restores the normal-phase rules and resets the HP snapshot.
    /// </summary>
    public void LeaveStun()
    {
        SetState(Creature.RECOVER_STATE);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Recovery", GetTransform(), Vector3.up * 3.5f, GetTransform().forward, 3f);
        mInternalState = EInternalState.NORMAL;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    /// <summary>
    /// Same two exit conditions as Update and OnHpChange, without their state checks.
    /// </summary>
    public override bool IsLoseStunHPorTimeUp()
    {
        return mInternalState == EInternalState.STUN && (mLastHp - Hp > mLeaveStunHp ||
            Time.time - mStunStateStartTime > mInfo.StunTime);
    }

    public override int GetRangeAttackAnim()
    {
        return (int) ECreatureAnim.THROW_ATTACK1;
    }

    public float GetRangeAttackInterval()
    {
        return mInfo.RangeAttackInterval;
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        if (base.HandleMessage(message))
        {
            return true;
        }
        else if (message == EConditionMessage.ELeaveStun)
        {
            LeaveStun();
            return true;
        }
        else if (message == EConditionMessage.EMoveToTarget)
        {
            // Allowed only every ThunderSummonInterval seconds; otherwise the message is declined
            // with false.
            if (Time.time - mLastThunderSummonTime > mInfo.ThunderSummonInterval)
            {
                BaseMoveSpeed = mInfo.MoveToTargetSpeed;
                SetShadowEnable(false);
                TargetPosition = mThunderTransform.position;
                SetState(Creature.MOVE_TO_TARGET_STATE);
                TopviewCamera.GetInstance().SetupMoveCameraInfo(mThunderCamera, 20f, 20f, 5f, false);
                // Saved so EMoveToPlayer can fall back to it.
                mLastPosition = GetPosition();
                return true;
            }
            
            return false;
        }
        else if (message == EConditionMessage.EMoveToPlayer)
        {
            // This branch has no return of its own and reaches the final return false.
            SetShadowEnable(false);
            if (mTarget == null)
            {
                mTarget = GetTarget(true);
            }

            if (mTarget == null)
            {
                TargetPosition = mLastPosition;
            }else
            {
                TargetPosition = mTarget.GetPosition();
            }
            // Aims half a unit above the target or the fallback point.
            TargetPosition += Vector3.up * 0.5f;
            TopviewCamera.GetInstance().SetupMoveCameraInfo(mBossCamera, 20f, 20f, 5f, false);
        }
        else if (message == EConditionMessage.EShowShadow)
        {
            // Landing: normal speed from the parameters, thunder timer restarted, shadow shown,
            // enemy layer set and gravity enabled.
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

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // All five of its damaging skills share the blunt hit sound.
        if (skillType == ESkillType.BossMeleeAttack ||
            skillType == ESkillType.BossRangeAttack ||
            skillType == ESkillType.RushAttack ||
            skillType == ESkillType.ThunderSummon ||
            skillType == ESkillType.RecoverAttack)
        {
            PlaySound(ESoundName.sound_hit_blunt);
        }
    }

    public override void ChooseAttackSkill()
    {
        if (mChooseSkillTimer.Ready())
        {
            mChooseSkillTimer.Do();
            // Example: with SkillUseProbality 0.4 and ThunderBallChance 0.5, each pick gives the
            // thunder ball 20%, the cyclone rush 20% and the normal melee 60%.
            if (UnityEngine.Random.value < SkillUseProbality)
            {
                if (UnityEngine.Random.value < mInfo.ThunderBallChance)
                {
                    CurrentSkill = mThunderBallSkill;
                }
                else
                {
                    CurrentSkill = mCycloneRush;
                }
            }
            else
            {
                CurrentSkill = mNormalSkill;
            }
        }
    }

    public override void OnSkillCast()
    {
        if (CurrentSkill == mThunderBallSkill ||
            CurrentSkill == mCycloneRush)
        {
            // Warning effect before either special skill; the normal melee gets none.
            VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", GetPosition(), 3f, true, false, 2f);
        }
    }
}
