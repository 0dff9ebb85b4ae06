/*
 * Creature is a game unit run by a state machine whose states are static CreatureState objects
 * shared by every creature; each state call is handed the creature it acts on. Init loads the
 * creature type's parameters, scales its stats by level and sets up timers. Each Update then runs
 * either the current state or, when IsNewState is set, the condition state chosen through
 * mStateSwitchDic. Skills are built by CreateSkill, stored in mSkillList by InitSkill and tied to
 * the state that plays them. An attack flows from ChooseAttackSkill through TryStartAttack or
 * StartAttack to SetState, and DoAttack and DoSingleAttack test hits. A static timer and the
 * scene's attacking-enemy count limit how many enemies start attacks at once, and a pooled HUD
 * blood bar follows the head after each hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Creature : GameUnit
{
    /// <summary>
    /// Time of the last ShowBloodBar call; UpdateHpBar removes the bar once more than one second
    /// has passed since then.
    /// </summary>
    protected float mBloodActiveTime = 0.0f;
    /// <summary>
    /// Pooled HUD object for the blood bar; null whenever no bar is shown, set by ShowBloodBar and
    /// cleared by DestoryBloodBar.
    /// </summary>
    public GameObject mBloodPlan;
    /// <summary>
    /// Filled sprite found under mBloodPlan; UpdateHpBar writes HpPercent into its fillAmount.
    /// </summary>
    protected UISprite mBloodBarSprite;

    public bool ShouldHideWeapon = false;

    public Collider mRightCollider;
    public Collider mLeftCollider;

    /// <summary>
    /// Mirrors the SkillType of the current chain skill and is rewritten by every SetSkill call.
    /// </summary>
    public ESkillType InitiativeSkillType;

    /// <summary>
    /// Static, so all creatures share it. TryStartAttack calls Do on it when the scene's
    /// attacking-enemy count reaches the level cap, and UnderAttackNumLimit also requires it to be
    /// Ready before a limited attack may start.
    /// </summary>
    public static Timer EnemyAttackTimer = new Timer();
    // Turning speeds (degrees per second) towards the target: idle assistants, and skills that aim.
    public static float CreatureIdleRotateSpeed = 180f;
    public static float CreatureSkillAttackRotateSpeed = 120f;

    // Animator slots (ECreatureAnim numbering) of skills that play a slot of their own.
    public static class EAnimationType
    {
        public const int SHOCKING_HIT_TYPE = (int)ECreatureAnim.POWER2;
        public const int WILD_DANCE_2_TYPE = (int)ECreatureAnim.CLAW_DANCE2;
        public const int WILD_DANCE_3_TYPE = (int)ECreatureAnim.CLAW_DANCE3;
    }

    public ECreatureType CreatureType { get { return mCreatureType; } }

    /// <summary>
    /// Every state below is one static instance shared across all creatures, so per-creature data
    /// must stay on the Creature; code compares states by reference, as in mState == DEAD_STATE.
    /// </summary>
    public static CreatureState IDLE_STATE = new CreatureIdleState();
    public static CreatureState CATCH_STATE = new CreatureCatchState();
    /// <summary>
    /// Both melee states share one class and differ only in the skill type they are set up with;
    /// the two range states below follow the same pattern.
    /// </summary>
    public static CreatureState MELEE_ATTACK_STATE = new CreatureMeleeAttackState() { mSkillType = ESkillType.CreatureMeleeAttack };
    public static CreatureState BOSS_MELEE_ATTACK_STATE = new CreatureMeleeAttackState() { mSkillType = ESkillType.BossMeleeAttack };
    public static CreatureState RANGE_ATTACK_STATE = new CreatureRangeAttackState() { mSkillType = ESkillType.CreatureRangeAttack };
    public static CreatureState BOSS_RANGE_ATTACK_STATE = new CreatureRangeAttackState() { mSkillType = ESkillType.BossRangeAttack };
    public static CreatureState RIFLE_ATTACK_STATE = new CreatureRifleAttackState();
    public static CreatureState KEEP_DISTANCE_STATE = new CreatureKeepDistanceState();
    public static CreatureState BEHIT_STATE = new CreatureBeHitState();
    public static CreatureState FROZEN_STATE = new CreatureFrozenState();
    public static CreatureState FLOATING_STATE = new CreatureFloatingState();
    public static CreatureState LYING_STATE = new CreatureLyingState();
    public static CreatureState GET_UP_STATE = new CreatureGetUpState();
    public static CreatureState GET_DOWN_STATE = new CreatureGetDownState();
    public static CreatureState DEAD_STATE = new CreatureDeadState();
    public static CreatureState STUN_STATE = new CreatureStunState();
    public static CreatureState BE_INFECTED_STATE = new CreatureBeInfectedState();
    public static CreatureState BEFORE_STUN_STATE = new CreatureBeforeStunState();
    public static CreatureState RECOVER_STATE = new CreatureRecoverState();
    public static CreatureState MOVE_TO_TARGET_STATE = new CreatureMoveToTargetState();

    public static CreatureState SHIELD_BASH_STATE = new ShieldBashState();
    public static CreatureState DEADLY_BASH_STATE = new DeadlyBashState();

    public static CreatureState WHIRLWIND_BLADE_STATE = new WhirlWindBladeState();
    public static CreatureState STORM_BLADE_STATE = new StormBladeState();

    public static CreatureState ASSISTANT_WHIRLWIND_BLADE_STATE2 = new AssistantWhirlWindBladeState2();
    /// <summary>
    /// Static field initializers run in the order they are written, so
    /// ASSISTANT_WHIRLWIND_BLADE_STATE2 must be declared above this one; otherwise mNextState would
    /// capture null.
    /// </summary>
    public static CreatureState ASSISTANT_WHIRLWIND_BLADE_STATE1 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.HEAL,
        mNextState = ASSISTANT_WHIRLWIND_BLADE_STATE2,
        mIsInvincible = true,
        mIsFirstSkill = true,
    };

    /// <summary>
    /// Closing step of the assistant whirlwind chain: plays RECOVER while invincible, then hands
    /// over to the assistant idle state.
    /// </summary>
    public static CreatureState ASSISTANT_WHIRLWIND_BLADE_STATE3 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.RECOVER,
        mNextState = Assistant.ASSISTANT_IDLE_STATE,
        mIsInvincible = true,
    };

    public static CreatureState SWORD_BLAST_STATE = new SwordBlastState();
    public static CreatureState SUPER_BLAST_STATE = new SuperBlastState();
    public static CreatureState BLOODY_SLASH_STATE = new BloodySlashState();
    public static CreatureState DODGE_STATE = new CreatureDodgeState();

    public static CreatureState PIERCING_STRIKE_STATE = new PiercingStrikeState();
    public static CreatureState PIERCING_PAIN_STATE = new PiercingPainState();

    public static CreatureState CLAW_DANCE_STATE2 = new ClawDanceState2();
    /// <summary>
    /// Entry step of the claw dance: plays HEAL while invincible, then moves to CLAW_DANCE_STATE2,
    /// which must already be initialized above for the same declaration-order reason.
    /// </summary>
    public static CreatureState CLAW_DANCE_STATE1 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.HEAL,
        mNextState = CLAW_DANCE_STATE2,
        mIsInvincible = true,
        mIsFirstSkill = true,
    };

    public static CreatureState CLAW_DANCE_STATE3 = new ClawDanceState3();
   
    public static CreatureState WILD_DANCE_STATE2 = new WildDanceState2();
    /// <summary>
    /// Same pattern as CLAW_DANCE_STATE1: WILD_DANCE_STATE2 is declared first so this mNextState is
    /// not null.
    /// </summary>
    public static CreatureState WILD_DANCE_STATE1 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.HEAL,
        mNextState = WILD_DANCE_STATE2,
        mIsInvincible = true,
        mIsFirstSkill = true,
    };

    public static CreatureState WILD_DANCE_STATE3 = new WildDanceState3();
  
    public static CreatureState SHOCKING_HIT_STATE = new ShockingHitState();
    public static CreatureState PENETRATING_SHOT_STATE = new PenetratingShotState();
    public static CreatureState BREAKING_SHOT_STATE = new BreakingShotState();
    public static CreatureState CURVED_ARROW_STATE = new CurvedArrowState();
    public static CreatureState RAIN_OF_ARROW_STATE = new RainOfArrowsState();
    public static CreatureState RAPID_SHOOT_STATE = new RapidShootState();
    public static CreatureState RAPID_CANNON_STATE = new RapidCannonState();
    /// <summary>
    /// Generic stay-in-place skill state set up by animation and skill type; FIRE_PILLAR_STATE and
    /// FIRE_SHIELD_STATE reuse the same class with different settings.
    /// </summary>
    public static CreatureState CLUSTER_GRENADE_STATE = new CreatureStaySkillState()
    {
        mAnim = ECreatureAnim.POWER2,
        mSkillType = ESkillType.ClusterGrenade,
    };

    public static CreatureState SHOOTING_STAR_STATE = new ShootingStarState();
    public static CreatureState MEGA_STAR_STATE = new MegaStarState();
    public static CreatureState FIRE_PILLAR_STATE = new CreatureStaySkillState()
    {
        mAnim = ECreatureAnim.POWER,
        mSkillType = ESkillType.FirePillar,
    };

    public static CreatureState FIRE_SHIELD_STATE = new CreatureStaySkillState()
    {
        mAnim = ECreatureAnim.POWER,
        mSkillType = ESkillType.FireShield,
    };

    public static CreatureState ICE_SPIKE_STATE = new IceSpikeState();
    public static CreatureState ICE_SPREAD_STATE = new IceSpreadState();
    public static CreatureState PRIEST_IDLE_STATE = new PriestIdleState();
    public static CreatureState PRIEST_ENEMY_BORN_STATE = new PriestEnemyBornState();

    public static CreatureState HEAL_STATE = new CreatureHealState();
    public static CreatureState HEALING_PULSE_STATE = new HealingPulseState();
    public static CreatureState HEALING_SHIELD_STATE = new HealingShieldState();

    public static CreatureState MULTI_SPRAY_STATE = new MultiSprayState();
    public static CreatureState MULTI_VENOM_STATE = new MultiVenomState();
    public static CreatureState VENOM_SPRAY_STATE = new VenomSprayState();
    public static CreatureState DEADLY_VENOM_STATE = new DeadlyVenomState();
    public static CreatureState DEATH_IMPACT_STATE = new DeathImpactState();
    public static CreatureState DEVIL_CURSE_STATE = new DevilCurseState();

    public static CreatureState SPIN_ATTACK_STATE = new SpinAttackState();

    public static CreatureState BOSS_IDLE_STATE = new BossIdleState();

    public static CreatureState RUSH_ATTACK1_STATE = new RushAttackState1();
    public static CreatureState RUSH_ATTACK2_STATE = new RushAttackState2();
    public static CreatureState RUSH_ATTACK3_STATE = new RushAttackState3();

    public static CreatureState THROW_ATTACK1_STATE = new ThrowStoneState1();
    public static CreatureState THROW_ATTACK2_STATE = new ThrowStoneState2();
    public static CreatureState THROW_ATTACK3_STATE = new ThrowStoneState3();

    /// <summary>
    /// First step of the spike chain, marked as an attack state so InAttackState reports true;
    /// GetCreatureState maps ESkillType.Spike to this instance.
    /// </summary>
    public static CreatureState SPIKE_STATE1 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.DODGE,
        IsAttackState = true,
    };

    /// <summary>
    /// Declared with its concrete type rather than CreatureState, so SpikeAttackState2 members are
    /// reachable through this field.
    /// </summary>
    public static SpikeAttackState2 SPIKE_STATE2 = new SpikeAttackState2()
    {
        mAnim = ECreatureAnim.THROW_ATTACK2,
        mSkillType = ESkillType.Spike,
    };

    public static CreatureState SPIKE_STATE3 = new CreaturePlayAnimState()
    {
        mAnim = ECreatureAnim.THROW_ATTACK3,
        IsAttackState = true,
    };
   
    /// <summary>
    /// Current state; stays null until the first SetState, and Update skips the state-update branch
    /// while it is null.
    /// </summary>
    public CreatureState mState;

    /// <summary>
    /// Last unit that hit this creature, recorded in OnHit.
    /// </summary>
    public GameUnit Attacker;

    /// <summary>
    /// When true, Update drives mConditionState instead of mState, and SetState may swap
    /// mConditionState through mStateSwitchDic.
    /// </summary>
    public bool IsNewState = false;
    public ConditionState mConditionState;

    /// <summary>
    /// Maps the state being entered to the condition state that should run with it; a state with no
    /// entry leaves mConditionState unchanged.
    /// </summary>
    public Dictionary<CreatureState, ConditionState> mStateSwitchDic;

    /// <summary>
    /// One-second timer created in Init; ResetBeInfectedTimer restarts it and IsBeInfectedTimeOut
    /// checks it.
    /// </summary>
    private Timer mBeInfectedTimer;

    /// <summary>
    /// States that count as skill states for IsInSkillState; SetSkill and AddSkillState keep each
    /// state in it at most once.
    /// </summary>
    private List<CreatureState> mSkillStateList = new List<CreatureState>();
    protected Timer mChooseTargetPlayerTimer = new Timer();

    /// <summary>
    /// base.Init runs first, then this creature type's parameters are loaded before
    /// UpdateCreatureAbilities derives HP, attack and defense from them. Setting mLastAttackTime to
    /// now starts the attack interval from the moment the creature is initialized.
    /// </summary>
    public override void Init()
    {
        base.Init();

        mParam = GameWorld.GetInstance().GetParam(mCreatureType);
        UpdateCreatureAbilities();

        mChooseTargetPlayerTimer.SetTimer(1.0f, true);

        mBeInfectedTimer = new Timer();
        mBeInfectedTimer.SetTimer(1.0f, false);

        InitCollider();

        mLastAttackTime = Time.time;
    }

    public virtual void ChooseRandomTarget()
    {
    }

    /// <summary>
    /// The order is fixed. The condition state is switched first, only when IsNewState and the flag
    /// are both set. The old state's End then runs with the new state as its argument, and the new
    /// state becomes current. An explicit startActState replaces mActState before Start runs, so
    /// Start can see it. StateStartTime is stamped last. Re-entering the same state still runs End
    /// and then Start.
    /// </summary>
    public virtual void SetState(CreatureState state, bool needSwitchConditionState = true, EActState startActState = EActState.NONE)
    {
        if (IsNewState && needSwitchConditionState)
        {            
            if (mStateSwitchDic.ContainsKey(state))
                mConditionState = mStateSwitchDic[state];
        }

        if (mState != null)
            mState.End(this, state);

        mState = state;

        if (startActState != EActState.NONE)
        {
            mActState = startActState;
        }

        mState.Start(this);
        StateStartTime = Time.time;
    }

    /// <summary>
    /// Only one of the two machines runs each frame. If IsNewState is true but mConditionState is
    /// null, neither runs.
    /// </summary>
    public override void Update()
    {
        base.Update();

        UpdateHpBar();

        if (mState != null && false == IsNewState)
            mState.Update(this);
        else if (IsNewState && null != mConditionState)
            mConditionState.Update(this);

        // OnHit clears mChangeShaderActive, so the HIT color change starts once on the next frame
        // and the flag is set again to avoid restarting it every frame.
        if (!mChangeShaderActive)
        {
            mChangeShaderActive = true;
            StartChangeColor(EMainColorChange.HIT);
        }
    }

    /// <summary>
    /// Reports false once the creature is dead, inactive or has no scene object.
    /// </summary>
    public override bool InPlayingState()
    {
        return mState != DEAD_STATE && IsActive && entityObject != null;
    }

    public override void Destory()
    {
        base.Destory();
        DestoryBloodBar();

        // Setting the flag stops Update from restarting the hit color change after all color
        // changes are halted.
        mChangeShaderActive = true;
        mColorChangeBehaviour.StopAllColorChange();
        // The pooled marker object is handed back to the pool and the reference cleared, so a
        // later Destory does not free it twice.
        if (Mark != null)
        {
            ObjectPool.sGetInstance().Deallocate(Mark);
            Mark = null;
        }
    }

    /// <summary>
    /// Returns the entry state for skill types that use a fixed state. Any other type returns null,
    /// and InitSkill then leaves the skill without a state unless one is passed in.
    /// </summary>
    public CreatureState GetCreatureState(ESkillType skillType)
    {
        switch(skillType)
        {
            case ESkillType.BossMeleeAttack:
                return BOSS_MELEE_ATTACK_STATE;
            case ESkillType.BossRangeAttack:
                return BOSS_RANGE_ATTACK_STATE;
            case ESkillType.RecoverAttack:
                return RECOVER_STATE;
            case ESkillType.SpinAttack:
                return SPIN_ATTACK_STATE;
            case ESkillType.ThrowAttack:
                return Knight.THROW_WEAPON_ATTACK1_STATE;
            case ESkillType.RushAttack:
                return RUSH_ATTACK1_STATE;
            case ESkillType.ThrowStoneAttack:
                return THROW_ATTACK1_STATE;
            case ESkillType.FlameAttack:
                return Dragon.FLAME_ATTACK_STATE;
            case ESkillType.JumpAttack:
                return Knight.JUMP_ATTACK_STATE;
            case ESkillType.ShakeAttack:
                return StoneGiant.ShakeState;
            case ESkillType.CryAttack:
                return Dragon.CRY_ATTACK_STATE;
            case ESkillType.BlackHole:
                return Archmage.BLACK_HOLE_STATE1;
            case ESkillType.Cyclone:
                return Archmage.CycloneState1;
            case ESkillType.LightingRay:
                return Archmage.LightingRayState1;
            case ESkillType.Spike:
                return SPIKE_STATE1;

            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Maps a skill type to the class that runs it, and several types share one class. For example,
    /// SwordBlast and SuperBlast both build a SwordBlastSkill and are told apart only by the
    /// SkillType set below. Unknown types log an error and return null before SkillType or owner
    /// are set.
    /// </summary>
    public ICharacterSkill CreateSkill(ESkillType skillType)
    {
        ICharacterSkill skill = null;

        switch (skillType)
        {
            case ESkillType.CreatureMeleeAttack:
            case ESkillType.CreatureMeleeAttack1:
            case ESkillType.CreatureMeleeAttack2:
            case ESkillType.CreatureMeleeAttack3:
            case ESkillType.CreatureHeal:
            case ESkillType.BossMeleeAttack:
            case ESkillType.ClawDance3:
            case ESkillType.WildDance3:
            case ESkillType.ShockingHit:
            case ESkillType.RecoverAttack:
            case ESkillType.ShakeAttack:
            case ESkillType.CryAttack:
            case ESkillType.SpinAttack:
                skill = new NormalAttackSkill();
                break;
            case ESkillType.SwordBlast:
            case ESkillType.SuperBlast:
                skill = new SwordBlastSkill();
                break;
            case ESkillType.BloodySlash:
                skill = new BloodySlashSkill();
                break;
            case ESkillType.PiercingStrike:
            case ESkillType.PiercingPain:
                skill = new PiercingStrikeSkill();
                break;
            case ESkillType.ClawDance:
            case ESkillType.WildDance:
                skill = new ClawDanceSkill();
                break;
            case ESkillType.ShockingHitPush:
                skill = new ShockingHitPushSkill();
                break;
            case ESkillType.CreatureRangeAttack:
            case ESkillType.CreatureRangeAttack1:
            case ESkillType.CreatureRangeAttack2:
            case ESkillType.CreatureRangeAttack3:
            case ESkillType.BossRangeAttack:
            case ESkillType.ShootingStar:
            case ESkillType.MegaStar:
            case ESkillType.IceSpike:
                skill = new RangeAttackSkill();
                break;
            case ESkillType.ShieldBash:
            case ESkillType.DeadlyBash:
                skill = new ShieldBashSkill();
                break;
            case ESkillType.WhirlWindBlade:
                skill = new WhirlWindBladeSkill();
                break;
            case ESkillType.StormBlade:
                skill = new StormBladeSkill();
                break;
            case ESkillType.PenetratingShot:
                skill = new PenetratingShotSkill();
                break;
            case ESkillType.BreakingShot:
                skill = new BreakingShot();
                break;
            case ESkillType.CurvedArrow:
                skill = new CurvedArrowSkill();
                break;
            case ESkillType.RainOfArrows:
                skill = new RainOfArrowsSkill();
                break;
            case ESkillType.RapidShoot:
                skill = new RapidShootSkill();
                break;
            case ESkillType.RapidCannon:
                skill = new RapidCannonSkill();
                break;
            case ESkillType.ClusterGrenade:
                skill = new ClusterGrenadeSkill();
                break;
            case ESkillType.VenomSpray:
                skill = new VenomSpraySkill();
                break;
            case ESkillType.DeadlyVenom:
                skill = new DeadlyVenomSkill();
                break;
            case ESkillType.FirePillar:
                skill = new FirePillarSkill();
                break;
            case ESkillType.FireShield:
                skill = new FireShieldSkill();
                break;
            case ESkillType.IceSpread:
                skill = new IceSpreadSkill();
                break;
            case ESkillType.PriestCombo4:
                skill = new PriestAttack4Skill();
                break;
            case ESkillType.HealingPulse:
                skill = new HealingPulseSkill();
                break;
            case ESkillType.HealingShield:
                skill = new HealingShieldSkill();
                break;
            case ESkillType.DeathImpact:
                skill = new DeathImpactSkill();
                break;
            case ESkillType.DevilCurse:
                skill = new DevilCurseSkill();
                break;

            case ESkillType.ThrowAttack:
                skill = new ThrowAttackSkill();
                break;

            case ESkillType.RushAttack:
                skill = new RushSkill();
                break;

            case ESkillType.ThrowStoneAttack:
                skill = new ThrowStoneSkill();
                break;

            case ESkillType.Spike:
                skill = new SpikeSkill();
                break;

            case ESkillType.Cyclone:
                skill = new ArchmageCycloneSkill();
                break;
            case ESkillType.ThunderSummon:
                skill = new ThunderSummonSkill();
                break;

            case ESkillType.DemolisherThrowStone:
                skill = new DemolisherThrowStoneSkill();
                break;

            case ESkillType.FlameAttack:
                skill = new FlameAttackSkill();
                break;

            case ESkillType.LightingRay:
                skill = new LightingRaySkill();
                break;

            case ESkillType.JumpAttack:
                skill = new JumpAttackSkill();
                break;

            case ESkillType.FireBurn:
                skill = new FireBurnAttackSkill();
                break;

            case ESkillType.BlackHole:
                skill = new BlackHoleSkill();
                break;


            default:
                Debug.LogError("No skill for " + skillType);
                return null;
        }
        skill.SkillType = skillType;
        skill.SetOwner(this);
        return skill;
    }

    /// <summary>
    /// Looks up this creature type's info for the skill, builds a fresh skill and replaces any
    /// earlier entry for that type in mSkillList. It then initializes the skill and binds the state
    /// that plays it. An explicit state wins; otherwise GetCreatureState supplies one, so
    /// InitSkill(ESkillType.Spike) binds SPIKE_STATE1.
    /// </summary>
    public ICharacterSkill InitSkill(ESkillType skillType, CreatureState state = null)
    {
        CreatureSkillInfo skillInfo = CreatureParameter.GetInstance().GetSkillInfo(mCreatureType, skillType);

        mSkillList[skillType] = CreateSkill(skillType);
        mSkillList[skillType].Init(skillInfo);

        if (state != null)
            mSkillList[skillType].mCreatureState = state;
        else
            mSkillList[skillType].mCreatureState = GetCreatureState(skillType);

        return mSkillList[skillType];
    }

    /// <summary>
    /// Overload for a skill built elsewhere. Owner and SkillType are set here because CreateSkill
    /// is bypassed, and they are set before Init runs.
    /// </summary>
    public void InitSkill(ESkillType skillType, ICharacterSkill skill, CreatureState state = null)
    {
        skill.SetOwner(this);
        skill.SkillType = skillType;
        CreatureSkillInfo skillInfo = CreatureParameter.GetInstance().GetSkillInfo(mCreatureType, skillType);

        mSkillList[skillType] = skill;
        mSkillList[skillType].Init(skillInfo);

        if (null != state)
            mSkillList[skillType].mCreatureState = state;
        else
            mSkillList[skillType].mCreatureState = GetCreatureState(skillType);
    }

    /// <summary>
    /// Same as InitSkill but also makes the result the normal skill used by StartNormalAttack.
    /// </summary>
    public ICharacterSkill InitNormalSkill(ESkillType skillType, CreatureState state)
    {
        return mNormalSkill = InitSkill(skillType, state);
    }
    
    /// <summary>
    /// Swaps the chain skill and keeps mSkillStateList in step: the previous chain skill's state is
    /// removed, even if it was added through AddSkillState, and the new one's state is added at
    /// most once.
    /// </summary>
    public virtual void SetSkill(ICharacterSkill skill)
    {
        if (mChainSkill != null && mSkillStateList.Contains(mChainSkill.mCreatureState))
            mSkillStateList.Remove(mChainSkill.mCreatureState);

        mChainSkill = skill;
        InitiativeSkillType = mChainSkill.SkillType;

        if (mChainSkill != null && false == mSkillStateList.Contains(mChainSkill.mCreatureState))
            mSkillStateList.Add(mChainSkill.mCreatureState);
    }

    /// <summary>
    /// Sets the normal skill and its state directly; unlike InitNormalSkill it does not store the
    /// skill in mSkillList.
    /// </summary>
    public void SetNormalSkill(ICharacterSkill skill, CreatureState state)
    {
        mNormalSkill = skill;
        mNormalSkill.mCreatureState = state;
    }

    public void AddSkillState(CreatureState state)
    {
        if (false == mSkillStateList.Contains(state))
            mSkillStateList.Add(state);
    }

    /// <summary>
    /// Enters the chain skill's state with condition-state switching on. Does nothing when no chain
    /// skill is set.
    /// </summary>
    public override void CastSkill(EActState actState = EActState.NONE)
    {
        if (mChainSkill != null)
        {
            SetState(mChainSkill.mCreatureState, true, EActState.NONE);
            return;
        }
    }

    /// <summary>
    /// Compares by reference against the shared state instances, so this is true only while the
    /// current state is one registered through SetSkill or AddSkillState.
    /// </summary>
    public bool IsInSkillState()
    {
        foreach (CreatureState state in mSkillStateList)
        {
            if (state == mState)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only three destinations are handled. Be-hit is refused while stunned or dead, stun and
    /// floating are refused only when dead, and every other destination returns false.
    /// </summary>
    public virtual bool CanStateChange(CreatureState dest)
    {
        if (dest == BEHIT_STATE)
            return mState != STUN_STATE && mState != DEAD_STATE && mState != Knight.KNIGHT_DEAD;

        if (dest == STUN_STATE)
            return mState != DEAD_STATE && mState != Knight.KNIGHT_DEAD;

        if (dest == FLOATING_STATE)
            return mState != DEAD_STATE && mState != Knight.KNIGHT_DEAD;

        return false;
    }

    public override bool CanChangeToStunState(DamageProperty dp)
    {
        return CanStateChange(STUN_STATE);
    }

    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        return CanStateChange(FLOATING_STATE);
    }

    /// <summary>
    /// Unlike be-hit, freezing is still allowed while stunned; only the two dead states block it.
    /// </summary>
    public override bool CanChangeToFrozenState(DamageProperty dp)
    {
        return mState != DEAD_STATE && mState != Knight.KNIGHT_DEAD;
    }

    /// <summary>
    /// Floating can only be continued from the floating state, and the base rule must also allow
    /// it.
    /// </summary>
    public override bool CanContinueToFloatingState(DamageProperty dp)
    {
        return mState == FLOATING_STATE && base.CanContinueToFloatingState(dp);
    }

    /// <summary>
    /// HitNum caps how many targets one attack can hit. With a single-target skill and a live,
    /// hittable current target, only that target is tested. Otherwise potential enemies are scanned
    /// until the cap: with AttackNum 3 and HitNum already 1, the loop stops after two more hits.
    /// The enemy list is not scanned when the single-target test misses.
    /// </summary>
    public void DoAttack(ICharacterSkill skill, Collider collider)
    {
        if (HitNum >= skill.AttackNum)
            return;

        if (!ShouldDoCheck(skill.AttackCheckRange))
            return;

        if (mTarget != null && mTarget.InPlayingState() && skill.AttackNum == 1 && mTarget.isCanBeHit)
        {
            if (DoSingleAttack(mTarget, skill, collider))
                ++HitNum;
        }
        else
        {
            List<GameUnit> list = GetAllPotentialEnemies();

            foreach (GameUnit unit in list)
            {
                if (DoSingleAttack(unit, skill, collider))
                {
                    ++HitNum;

                    if (HitNum >= skill.AttackNum)
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each target has its own hit timer, so the same unit is not hit again until that timer is
    /// ready. A sphere collider is resized to the skill's radius and boxed as an axis-aligned cube.
    /// With radius 1.5 and a chain increase of 1.2, an assistant in a team combo gets a 1.8 radius
    /// and a box 3.6 wide. Any other collider is enabled and its own bounds are used.
    /// </summary>
    public bool DoSingleAttack(GameUnit targetUnit, ICharacterSkill skill, Collider collider)
    {
        if (CheckHitTimerReady(targetUnit))
        {
            SphereCollider col = collider as SphereCollider;
            if (col != null)
            {
                // The radius is written onto the collider component itself, so it stays at this
                // value after the call.
                col.radius = skill.CollisionRadius;

                if (GameUnitType == EGameUnitType.ASSISTANT && IsInTeamCombo)
                {
                    col.radius *= CreatureParameter.GetInstance().ChainCollisionIncrease;
                }

                mBounds.center = col.transform.TransformPoint(col.center);
                mBounds.extents = new Vector3(col.radius, col.radius, col.radius);
            }
            else
            {
                collider.enabled = true;
                mBounds = collider.bounds;
            }

            // On contact the target's hit timer is reset before damage is built and delivered, and
            // the target is added to mLastHitEnemyList at most once.
            if (targetUnit.GetBodyCollider().bounds.Intersects(mBounds))
            {
                ResetCheckHitTimer(targetUnit);
                DamageProperty dp = MakeDamageToEnemy(targetUnit, skill);

                targetUnit.OnGeneralHit(this, dp);

                // Only an assistant in the HELP_ATTACK act state shakes the camera, using the
                // floating shake for floating attacks and the skill shake otherwise.
                if (GameUnitType == EGameUnitType.ASSISTANT)
                {
                    if (GetActState() == EActState.HELP_ATTACK)
                    {
                        TopviewCamera.GetInstance().CameraShake = dp.IsFloatingAttack ? EShakeType.FLAOTING : EShakeType.SKILL;
                    }
                }

                if (false == mLastHitEnemyList.Contains(targetUnit))
                    mLastHitEnemyList.Add(targetUnit);

                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// False once the scene's attacking-enemy count has reached the level cap, and otherwise false
    /// until the shared EnemyAttackTimer is ready.
    /// </summary>
    public bool UnderAttackNumLimit()
    {
        if (GameScene.GetInstance().AttackEnemyNum >= LevelIfoSetting.GetInstance().MaxEnemyNumOneMoment)
            return false;

        return Creature.EnemyAttackTimer.Ready();
    }

    public bool InAttackState()
    {
        return mState.IsAttackState;
    }

    /// <summary>
    /// Default: no shared skill cooldown, so it is always ready; subclasses may override.
    /// </summary>
    public virtual bool IsShareSkillTimerReady()
    {
        return true;
    }

    public virtual void ResetShareSkillTimer()
    {
    }

    /// <summary>
    /// Rolls against SkillUseProbality each call, so a probability of 0.3 passes about 30% of the
    /// time, and the shared timer must also be ready.
    /// </summary>
    protected virtual bool CanCastSkill()
    {
        return UnityEngine.Random.value < SkillUseProbality && IsShareSkillTimerReady();
    }

    /// <summary>
    /// Rerolls the choice only when the choose-skill timer is ready and restarts that timer. With
    /// SkillUseProbality 0.25, about one roll in four picks the chain skill and the rest pick the
    /// normal skill.
    /// </summary>
    public virtual void ChooseAttackSkill()
    {
        if (mChooseSkillTimer.Ready())
        {
            mChooseSkillTimer.Do();
            if (UnityEngine.Random.value < SkillUseProbality)
                CurrentSkill = ChainSkill;
            else CurrentSkill = mNormalSkill;
        }
    }

    public virtual bool InNormalSkillRange()
    {
        if (Target == null)
        {
            return false;
        }

        return mNormalSkill.IsInRange(Target);
    }

    /// <summary>
    /// A chosen chain skill that is not ready, out of range or over the limit falls back to the
    /// normal skill. A normal heal ignores the attack-number limit. Each started attack increments
    /// the scene count, and reaching the cap fires the shared timer. With a cap of 3, the third
    /// attacker makes the count 3, and UnderAttackNumLimit then returns false while the count stays
    /// at 3 or more.
    /// </summary>
    public virtual bool TryStartAttack()
    {
        if (Target == null)
            return false;

        if (CurrentSkill == ChainSkill)
        {
            if (IsShareSkillTimerReady() && ChainSkill.IsInRange(Target) && ChainSkill.IsCoolDown() && UnderAttackNumLimit())
            {
                ResetShareSkillTimer();
                CastSkill();
                GameScene scene = GameScene.GetInstance();
                if (++scene.AttackEnemyNum >= LevelIfoSetting.GetInstance().MaxEnemyNumOneMoment)
                    Creature.EnemyAttackTimer.Do();

                return true;
            }
            else if (mNormalSkill.IsInRange(Target) &&
                    (UnderAttackNumLimit() || mNormalSkill.IsNormalHeal()))
            {
                StartNormalAttack();
                GameScene scene = GameScene.GetInstance();
                if (++scene.AttackEnemyNum >= LevelIfoSetting.GetInstance().MaxEnemyNumOneMoment)
                    Creature.EnemyAttackTimer.Do();

                return true;
            }
            return false;
        }

        if (CurrentSkill == mNormalSkill)
        {
            if (mNormalSkill.IsInRange(Target) &&
                    (UnderAttackNumLimit() || mNormalSkill.IsNormalHeal()))
            {
                StartNormalAttack();
                GameScene scene = GameScene.GetInstance();
                if (++scene.AttackEnemyNum >= LevelIfoSetting.GetInstance().MaxEnemyNumOneMoment)
                    Creature.EnemyAttackTimer.Do();

                return true;
            }
            return false;
        }

        // Reached only when CurrentSkill is neither the chain skill nor the normal skill.
        Debug.LogWarning("Wrong CurrentSkill.");
        return false;
    }

    /// <summary>
    /// Unlike TryStartAttack, this path skips the range, cooldown and attack-number checks and only
    /// rolls CanCastSkill.
    /// </summary>
    public virtual void StartAttack()
    {
        if (CanCastSkill())
        {
            ResetShareSkillTimer();
            CastSkill();
        }
        else
            StartNormalAttack();
    }

    /// <summary>
    /// Empty hooks that subclasses override to react to attack animation events.
    /// </summary>
    public virtual void OnMeleeAttack()
    {
    }
    public virtual void OnMeleeAttack1(){}
    public virtual void OnMeleeAttack2() { }

    public virtual void OnMeleeAttack3()
    { }

    public virtual void OnMeleeAttackEnd()
    {
    }

    public virtual void OnRangeAttackState()
    {
    }

    public virtual void OnRiflemanRangeAttackState()
    {
    }

    /// <summary>
    /// Animation slot hooks; the base returns ATTACK for melee, range and heal alike.
    /// </summary>
    public virtual int GetMeleeAttackAnim()
    {
        return (int)ECreatureAnim.ATTACK;
    }

    public virtual int GetRangeAttackAnim()
    {
        return (int)ECreatureAnim.ATTACK;
    }

    public virtual int GetHealAttackAnim()
    {
        return (int)ECreatureAnim.ATTACK;
    }

    /// <summary>
    /// Empty hook called from Init; subclasses set up their weapon colliders here.
    /// </summary>
    public virtual void InitCollider()
    {
    }

    /// <summary>
    /// Moves only while CurrentAnimTime lies within the skill's AutoTargetTime window, with x as
    /// the start and y as the end. With a window of (0.2, 0.5), movement happens only between those
    /// animation times. toTargetPosition steers to TargetPosition instead of the target unit; a
    /// null target with the flag off does nothing.
    /// </summary>
    public  void DoAutoTarget(GameUnit target, ESkillType skillTyppe, bool toTargetPosition = false)
    {
        ICharacterSkill skill = GetSkill(skillTyppe);
        if (skill != null)
        {
            if (CurrentAnimTime >= skill.AutoTargetTime.x && CurrentAnimTime <= skill.AutoTargetTime.y)
            {
                if (toTargetPosition)
                    MoveToward(TargetPosition, skill.AutoTargetSpeed);
                else if (null != target)
                    MoveToward(target.GetPosition(), skill.AutoTargetSpeed);
            }
        }
    }
    
    public override bool IsDead()
    {
        return mState == DEAD_STATE;
    }

    /// <summary>
    /// mIsHitByPlayer is kept when idling straight out of the be-hit state and cleared otherwise.
    /// </summary>
    public override void StartIdle()
    {
        if (mState != BEHIT_STATE)
            mIsHitByPlayer = false;

        SetState(IDLE_STATE, true);
    }

    public void BeginIdle()
    {
    }

    public virtual void StartCatch()
    {
        SetState(CATCH_STATE, true);
    }

    public void StartKeepDistance()
    {
        SetState(KEEP_DISTANCE_STATE, true);
    }

    /// <summary>
    /// Enters whatever state is bound to the normal skill, so mNormalSkill must be set before this
    /// is called.
    /// </summary>
    public virtual void StartNormalAttack()
    {
        SetState(mNormalSkill.mCreatureState, true);
    }

    /// <summary>
    /// With a RootTransform and isUnderBip set, the bone path is looked up under "Root/"; otherwise
    /// it is taken from the entity root. On failure, every collider's path relative to the entity
    /// is logged to help correct the bone path, and null is returned.
    /// </summary>
    public Collider InitWeaponCollider(string bonePath, bool isUnderBip = true)
    {
        Transform root = null;
        if (RootTransform != null && isUnderBip)
        {
            root = entityObject.transform.FindChild("Root/" + bonePath);
        }
        else
        {
            root = entityObject.transform.FindChild(bonePath);
        }

        if (null != root)
        {
			if (null != root.collider)
			{
				return root.collider;
			}
        }

        Debug.LogWarning("Wrong bone path!");
        Debug.LogWarning("Try to get collider in " + bonePath);
        Collider[] colliders = entityObject.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            Transform t = c.transform;
            string s = t.name;
            t = t.parent;
            // Walks up to the entity root, prefixing each parent name; a collider on the entity
            // object itself climbs past the root to null and is not printed.
            while (t != null && t != entityObject.transform)
            {
                s = t.gameObject.name + "/" + s;
                t = t.parent;
            }
            if (t != null)
            {
                Debug.LogWarning("Collider: " + s);
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the tagged left or right weapon point and returns the collider of its first child that
    /// has one. Any other position, or no match, logs an error and returns null.
    /// </summary>
    public Collider InitWeaponCollider(EWeaponPosition pos)
    {
        Transform root = null;
        if (pos == EWeaponPosition.LEFT)
        {
            root = GameWorld.FindChildWithTag(entityObject, "LeftWeaponPoint");
        }
        else if (pos == EWeaponPosition.RIGHT)
        {
            root = GameWorld.FindChildWithTag(entityObject, "RightWeaponPoint");
        }
        if (root != null)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                if (root.GetChild(i).collider != null)
                    return root.GetChild(i).collider;
            }
        }
        Debug.LogError("Could not find Collider");
        return null;
    }

    public override void StartBeHit()
    {
        SetState(BEHIT_STATE, true);
    }

    public override void StartBeFloatingHit()
    {
        SetState(FLOATING_STATE, true);
    }

    /// <summary>
    /// NONE means not floating; IsFloating reads only this field, not mState.
    /// </summary>
    public FloatingState mFloatingState = FloatingState.NONE;

    public bool IsFloating
    {
        get { return mFloatingState != FloatingState.NONE; }
    }

    /// <summary>
    /// Shows or refreshes the blood bar and arms the hit color change for the next Update; the unit
    /// that hit is stored as Attacker.
    /// </summary>
    public override void OnHit(GameUnit unit, DamageProperty dp)
    {
        base.OnHit(unit, dp);
        ShowBloodBar();

        mChangeShaderActive = false;

        Attacker = unit;
    }

    /// <summary>
    /// A floating creature cannot be frozen; the call is ignored in that state.
    /// </summary>
    public override void StartFrozen()
    {
        if (mState != FLOATING_STATE)
            SetState(FROZEN_STATE, true);
    }

    public override void StartDead()
    {
        SetState(DEAD_STATE, true);
    }

    /// <summary>
    /// The bar hides itself once a full second passes without a hit. It is placed one unit above
    /// the head, converted from screen space to HUD space with the screen center as origin, then
    /// scaled. For example, with half sizes 480 and 320 and ratio 1, a screen point of (600, 400)
    /// lands at (120, 80).
    /// </summary>
    protected void UpdateHpBar()
    {
        if (mBloodPlan != null)
        {
            if (Time.time - mBloodActiveTime > 1.0f)
            {
                DestoryBloodBar();
                return;
            }

            if (headTransform != null)
            {
                Vector3 postion = TopviewCamera.GetInstance().GetScreenPos(headTransform.position + new Vector3(0, 1f, 0));
                postion.x -= HUDManager.HalfWidth;
                postion.y -= HUDManager.HalfHeight;
                postion *= HUDManager.Ratio;

                mBloodPlan.transform.localPosition = postion;
                mBloodBarSprite.fillAmount = HpPercent;
            }
        }
    }

    /// <summary>
    /// The bar is allocated once and reused; each call only refreshes the timestamp and redraws
    /// right away.
    /// </summary>
    protected override void ShowBloodBar()
    {
        if (mBloodPlan == null)
        {
            mBloodPlan = HUDManager.GetInstance().DisplayBloodbar(InGameHUD.GetInstance().RedBloodBar);
            mBloodBarSprite = mBloodPlan.GetComponentInChildren<UIFilledSprite>();
        }

        mBloodActiveTime = Time.time;
        UpdateHpBar();
    }

    public void DestoryBloodBar()
    {
        if (mBloodPlan != null)
        {
            // Returned to the HUD pool and the reference cleared, so UpdateHpBar stops drawing and
            // a later call does nothing.
            ObjectPool.sGetInstance().HUDDeallocate(mBloodPlan);

            mBloodPlan = null;
        }
    }

    public override void StartStun()
    {
        SetState(STUN_STATE, true);
    }

    public virtual void StartLying()
    {
        SetState(LYING_STATE, true);
    }

    public virtual void StartGetUp()
    {
        SetState(GET_UP_STATE, true);
    }

    public virtual void StartGetDown()
    {
        SetState(GET_DOWN_STATE, true);
    }

    /// <summary>
    /// True for every state of the fall-and-rise sequence from floating through lying to getting
    /// up.
    /// </summary>
    protected virtual bool isInFloatingToGetUpState()
    {
        return mState == FLOATING_STATE ||
                mState == GET_DOWN_STATE ||
                mState == GET_UP_STATE ||
                mState == LYING_STATE;
    }

    /// <summary>
    /// Maps each of the nine enemy types to its zombie counterpart; any other type logs a warning
    /// and returns CREATURE_NONE.
    /// </summary>
    public static ECreatureType ConvertEnemy(ECreatureType creatureType)
    {
        ECreatureType convertedCreatureType;

        switch (creatureType)
        {
            case ECreatureType.SOLDIER_ENEMY:
                convertedCreatureType = ECreatureType.SOLDIER_ZOMBIE;
                break;
            case ECreatureType.WARRIOR_ENEMY:
                convertedCreatureType = ECreatureType.WARRIOR_ZOMBIE;
                break;
            case ECreatureType.SLAYER_ENEMY:
                convertedCreatureType = ECreatureType.SLAYER_ZOMBIE;
                break;
            case ECreatureType.ARCHER_ENEMY:
                convertedCreatureType = ECreatureType.ARCHER_ZOMBIE;
                break;
            case ECreatureType.RIFLEMAN_ENENMY:
                convertedCreatureType = ECreatureType.RIFLEMAN_ZOMBIE;
                break;
            case ECreatureType.JAVELINEER_ENEMY:
                convertedCreatureType = ECreatureType.JAVELINEER_ZOMBIE;
                break;
            case ECreatureType.FIREMAGE_ENEMY:
                convertedCreatureType = ECreatureType.FIREMAGE_ZOMBIE;
                break;
            case ECreatureType.ICEMAGE_ENEMY:
                convertedCreatureType = ECreatureType.ICEMAGE_ZOMBIE;
                break;
            case ECreatureType.PRIEST_ENEMY:
                convertedCreatureType = ECreatureType.PRIEST_ZOMBIE;
                break;
            default:
                Debug.LogWarning("ConvertEnemy Wrong: " + creatureType);
                convertedCreatureType = ECreatureType.CREATURE_NONE;
                break;
        }

        return convertedCreatureType;
    }

    public void StartBeInfected()
    {
        SetState(BE_INFECTED_STATE, true);
    }

    public void ResetBeInfectedTimer()
    {
        // Restarts the one-second be-infected timer; IsBeInfectedTimeOut turns true once it is
        // ready again.
        mBeInfectedTimer.Do();
    }

    public bool IsBeInfectedTimeOut()
    {
        return mBeInfectedTimer.Ready();
    }

    /// <summary>
    /// Base stats are read from the parameters, then raised by level. AttackPower and defense start
    /// from freshly read values, so repeated calls do not stack. Hp is reset to the new MaxHp.
    /// </summary>
    public virtual void UpdateCreatureAbilities()
    {
        MaxHp = (int)Mathf.RoundToInt(GetParam(EParamName.HP));
        AttackPower = GetParam(EParamName.ATTACK);
        BaseDefensePower = GetParam(EParamName.DEFENSE);
        BaseMoveSpeed = GetParam(EParamName.MOVE_SPEED);
        BaseAttackSpeed = GetParam(EParamName.ATTACK_SPEED);
        BaseCritProbability = GetParam(EParamName.CRIT);
        SkillUseProbality = GetParam(EParamName.SKILL);
        HatredScale = GetParam(EParamName.HATRED_SCALE);

        //计算当前的精确等级
        float afterTime2Select = 0;
        // For enemies this counts started five-level bands from level 10, rounded up. Level 12
        // gives ceil(2/5) = 1 and level 16 gives ceil(6/5) = 2. Level 10 gives 0, which is raised
        // to 0.00001 and still rounds up to 1, while levels below 10 give 0. Other unit types
        // always get 0.
        if (GameUnitType == EGameUnitType.ENEMY)
        {
            afterTime2Select = this.AcurateLevel - 10;
            if (afterTime2Select < 0)
            {
                afterTime2Select = 0;
            }
            else
            {
                if (afterTime2Select < 0.00001f)
                {
                    afterTime2Select = 0.00001f;
                }
                afterTime2Select = afterTime2Select / 5;
                afterTime2Select = UnityEngine.Mathf.Ceil(afterTime2Select);
            }
        }

        //计算当前等级值
        float normalTime = AcurateLevel - 1;

        // Each stat gains, per level above 1, its upgrade value plus bands times its after-10
        // upgrade. For example, at level 12 with an HP upgrade of 10, an after-10 upgrade of 4 and
        // an origin HP of 100: 11 × (10 + 4) + 100 = 254. MaxHp is rebuilt from the origin value,
        // replacing the HP read above.
        MaxHp = ((int)(
            normalTime * (
                    GetParam(EParamName.HP_UPGRADE) + 
                    afterTime2Select * GetParam(EParamName.HP_UPGRADE_AFTER_10)
            ) + GetOriginMaxHp())
           );
        AttackPower += normalTime * (
                    GetParam(EParamName.ATTACK_UPGRADE) + 
                    afterTime2Select * GetParam(EParamName.ATTACK_UPGRADE_AFTER_10)
            );
        BaseDefensePower += normalTime * (
                    GetParam(EParamName.DEFENSE_UPGRADE) + 
                    afterTime2Select * GetParam(EParamName.DEFENSE_UPGRADE_AFTER_10)
            );

        Hp = MaxHp;
    }

    /// <summary>
    /// Stats are rebuilt only when base.Upgrade actually raised the level, which also refills Hp.
    /// </summary>
    public override void Upgrade()
    {
        int lastLevel = Level;
        base.Upgrade();

        if (Level - lastLevel > 0)
            this.UpdateCreatureAbilities();
    }

    /// <summary>
    /// Each group lists both the enemy and zombie variants plus one zombie-only type.
    /// </summary>
    public bool IsWarrior() { return mCreatureType == ECreatureType.SOLDIER_ENEMY || mCreatureType == ECreatureType.SOLDIER_ZOMBIE
            || mCreatureType == ECreatureType.SLAYER_ENEMY || mCreatureType == ECreatureType.SLAYER_ZOMBIE
            || mCreatureType == ECreatureType.WARRIOR_ENEMY || mCreatureType == ECreatureType.WARRIOR_ZOMBIE
            || mCreatureType == ECreatureType.ZEALOT_ZOMBIE;
    }
    public bool IsRanger() { return mCreatureType == ECreatureType.ARCHER_ENEMY || mCreatureType == ECreatureType.ARCHER_ZOMBIE
            || mCreatureType == ECreatureType.RIFLEMAN_ENENMY || mCreatureType == ECreatureType.RIFLEMAN_ZOMBIE
            || mCreatureType == ECreatureType.JAVELINEER_ENEMY || mCreatureType == ECreatureType.JAVELINEER_ZOMBIE
            || mCreatureType == ECreatureType.POISONSAC_ZOMBIE;
    }
    public bool IsMagic() { return mCreatureType == ECreatureType.PRIEST_ENEMY || mCreatureType == ECreatureType.PRIEST_ZOMBIE
            || mCreatureType == ECreatureType.FIREMAGE_ENEMY || mCreatureType == ECreatureType.FIREMAGE_ZOMBIE
            || mCreatureType == ECreatureType.ICEMAGE_ENEMY || mCreatureType == ECreatureType.ICEMAGE_ZOMBIE
            || mCreatureType == ECreatureType.LICH_ZOMBIE;
    }

    /// <summary>
    /// FIREMAGE_ENEMY counts as a ranger enemy here while IsMagic also includes it.
    /// </summary>
    public bool IsRangerEnemy() { return mCreatureType == ECreatureType.ARCHER_ENEMY || mCreatureType == ECreatureType.RIFLEMAN_ENENMY || mCreatureType == ECreatureType.FIREMAGE_ENEMY; }

    /// <summary>
    /// Always true, so IsRemote is always false for creatures.
    /// </summary>
    public override bool IsLocal() { return true; }
    public bool IsRemote() { return !IsLocal(); }

    public virtual void OnBeHitEnd() { }

    public virtual bool IsLoseStunHPorTimeUp()
    {
        return false;
    }

    /// <summary>
    /// Returns true only when ETryAttack actually started an attack, or for EStartAttack.
    /// EStartNormalAttack starts the attack but falls through to return false, as do all other
    /// messages.
    /// </summary>
    public override bool HandleMessage(EConditionMessage message)
    {
        switch(message)
        {
            case EConditionMessage.EChooseSkill:
                {
                    ChooseAttackSkill();
                    return false;
                }
            case EConditionMessage.ETryAttack:
                {
                    return TryStartAttack();
                }
            case EConditionMessage.EStartAttack:
                {
                    StartAttack();
                    return true;
                }
            case EConditionMessage.EStartNormalAttack:
                {
                    StartNormalAttack();
                    break;
                }       
            case EConditionMessage.EFindTarget:
                {
                    GetTarget(true);
                    return false;
                }
            case EConditionMessage.EResetAttackIntervalTime:
                {
                    mLastAttackTime = Time.time;
                    return false;
                }
        }

        return false;
    }

    /// <summary>
    /// The last two sampled positions during a chase; comparing them tells whether the creature is
    /// stuck or moving.
    /// </summary>
    private Vector3 mLastCatchPostion;
    private Vector3 mPrevCatchPosition;
    private Vector3 mNextTargetPostion;
    private bool mTargetPointReady;
    private int iRotate = 0;
    private Vector3 mLastTargetPostion;

    /// <summary>
    /// Seeds the samples 100 units off on every axis and one unit apart, so IsBlock cannot report a
    /// block on the first chase frame.
    /// </summary>
    public void BeginCatch()
    {
        mLastCatchPostion = GetPosition() + Vector3.one * 100f;
        mPrevCatchPosition = mLastCatchPostion + Vector3.one ;
        mNextTargetPostion = Vector3.zero;
        mTargetPointReady = false;
        iRotate = 0;
        mLastTargetPostion = Vector3.zero;
    }

    /// <summary>
    /// Blocked means the position moved less than 0.01 across the last two samples.
    /// </summary>
    private bool IsBlock()
    {
        return Vector3.Distance(mLastCatchPostion, GetPosition()) < 0.01f && Vector3.Distance(mLastCatchPostion, mPrevCatchPosition) < 0.01f;
    }

    /// <summary>
    /// Moving freely means more than 0.1 from the last sample while the two previous samples stayed
    /// within 0.1.
    /// </summary>
    private bool NoBlock()
    {
        return Vector3.Distance(mLastCatchPostion, GetPosition()) > 0.1f && Vector3.Distance(mLastCatchPostion, mPrevCatchPosition) < 0.1f;
    }

    /// <summary>
    /// Picks a detour point by rotating the offset from the target on the horizontal plane, keeping
    /// the same distance. The table gives three turns of +30 degrees, then six of -30, and cycles.
    /// A creature 4 units east of the target first tries a point 4 units away, rotated 30 degrees.
    /// Shifting the last sample by one unit stops IsBlock from firing again at once.
    /// </summary>
    private void FindTestPoint(Vector3 targetPostion)
    {
        float[] rotationangle = new float[] {30, 30, 30, -30, -30, -30, -30, -30, -30};

        float angle = rotationangle[iRotate];
        iRotate = (iRotate + 1) % (rotationangle.Length);
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);


        Vector3 diff = GetPosition() - targetPostion;
        diff.y = 0;
        Vector3 newDiff = q * diff;

        mNextTargetPostion = targetPostion + newDiff;
        mLastCatchPostion = GetPosition() + Vector3.one;
        mTargetPointReady = true;
    }

    /// <summary>
    /// Detours apply only within three times the attack range; with a range of 2 that is 6 units,
    /// and farther away the creature heads straight in. A detour stays valid while the target is
    /// within 0.5 of where it was when the detour was planned. Arriving within 0.05 of the detour
    /// point ends the detour and records the position before returning.
    /// </summary>
    public void SeekMove(Vector3 targetPostion)
    {
        if (Vector3.Distance(targetPostion, GetPosition()) < GetParam(EParamName.ATTACK_RANGE) * 3)
        {
            if (IsBlock())
            {
                mLastTargetPostion = targetPostion;
                FindTestPoint(targetPostion);
            }
            if (mTargetPointReady && Vector3.Distance(mLastTargetPostion, targetPostion) < 0.5f)
            {
                MoveTowardWithoutChangeOrientation(mNextTargetPostion);
                if (Vector3.Distance(mNextTargetPostion, GetPosition()) < 0.05f)
                {
                    mTargetPointReady = false;
                    mPrevCatchPosition = mLastCatchPostion;
                    mLastCatchPostion = GetPosition();
                    return;
                }
            }
            else
            {
                MoveToward(targetPostion);
                if (NoBlock())
                {
                    // Once the creature moves freely again, the next detour starts from the first
                    // +30 degree turn.
                    iRotate = 0;
                }
            }

            // Shifts the samples every chase frame so IsBlock and NoBlock compare the last two
            // frames.
            mPrevCatchPosition = mLastCatchPostion;
            mLastCatchPostion = GetPosition();
        }
        else
        {
            MoveToward(targetPostion);
        }
    }

    /// <summary>
    /// Default aims at the given point unchanged; subclasses may offset it.
    /// </summary>
    public virtual Vector3 GetAttackPoint(Vector3 targetPoint)
    {
        return targetPoint;
    }

    /// <summary>
    /// Asks the world for a random initiative skill of this creature type and makes the matching
    /// mSkillList entry the chain skill, so that skill must already be initialized.
    /// </summary>
    protected void SetRandomSkill()
    {
        ESkillType skillType = GameWorld.GetInstance().GetRandomInitiativeSkill(mCreatureType);
        SetSkill(mSkillList[skillType]);
    }

    public override bool IsInStunState()
    {
        return mState == STUN_STATE;
    }

    public override void Deactivate()
    {
        base.Deactivate();

        // The current state's End runs with null as the next state.
        mState.End(this, null);
        DestoryBloodBar();
        mBloodBarSprite = null;
    }

    protected float mLastAttackTime;
    public float mLeaveBattleTime;

    public void FinishAttack()
    {
        mLastAttackTime = Time.time;
    }

    /// <summary>
    /// For example, with AttackInterval 2 and an attack finished at time 10, this turns true only
    /// after time 12.
    /// </summary>
    public bool IsAttackIntervalTimeOut()
    {
        return Time.time - mLastAttackTime > AttackInterval;
    }

    /// <summary>
    /// Pooled marker object; Destory hands it back to the pool and clears it.
    /// </summary>
    public GameObject Mark = null;
    public Vector3 MarkPosition = new Vector3();

    public Bullet Bullet;

    public float floatingTime;
    public float floatSpeed;
    public bool IsAttackOnIdleTimeOut;
    public GameObject Weapon;
    public float RiseSpeed;
    public float RiseHeight;
    public float LandSpeed;
    public float RiseStartHeight;
    public ThrowWeaponClass ThrowWeapon;

    public void DebugSetSkill(ESkillType skillType)
    {
        // Switches the chain skill to an already initialized skill of the given type; a null entry
        // is skipped.
        if (mSkillList[skillType] != null)
        {
            SetSkill(mSkillList[skillType]);
        }
    }
}
