/*
 * Drives a boss that refuses hit and floating state changes in NORMAL and only hands those checks
 * to Boss during STUN, which it enters after losing enough health. Init wires the colliders,
 * skills, thrown weapon, HP thresholds and the detachable parts model. From then on OnHpChange and
 * Update move mInternalState between NORMAL and STUN, and LeaveStun returns it to NORMAL through
 * the recover state. The static CreatureState fields are shared by every instance, so state checks
 * compare these exact objects. SetPartsEnable chooses which Animator mAnimator points to, while
 * PlayPartsAnim always drives the parts Animator directly.
 */
using UnityEngine;

public class Knight : Boss
{
    /// <summary>
    /// Only two phases; STUN is the only one in which CanChangeToHitState and
    /// CanChangeToFloatingState defer to Boss.
    /// </summary>
    public enum EInternalState
    {
        NORMAL,
        STUN,
    }
    //---------------------Fields---------------------
    // 骑士武器
    protected Collider mSwordCollider;
    // 治疗团
    private Collider mRecoverCollider;
    // Boss近战攻击技能
    private NormalAttackSkill mMeleeAttackSkill;
    protected NormalAttackSkill mSpinAttackSkill;
    // 投掷攻击技能
    protected ThrowAttackSkill mThrowAttackSkill;

    // 内部参数
    private KnightEnemyInfo mInfo;
    /// <summary>
    /// Absolute HP losses that trigger entering and leaving STUN, computed once in Init from the Hp
    /// at that time; OnHpChange compares them against mLastHp minus Hp.
    /// </summary>
    private int mEnterStunHp;
    private int mLeaveStunHp;
    // 骑士的内部状态（只有２种：普通，硬直）
    protected EInternalState mInternalState = EInternalState.NORMAL;
    // 进入霸体状态的时间
    protected float mStunStateStartTime = 0;
    /// <summary>
    /// Hp at the last phase change, so the loss OnHpChange measures is cumulative since the knight
    /// last entered or left STUN.
    /// </summary>
    private int mLastHp;
    // 正在蓄力攻击
    private bool mIsWaitToSpin = false;
    private GameObject mBody;
    private GameObject mParts;
    private GameObject mShadow;
    private int bornIdleTime;
    //---------------------Properties---------------------

    //---------------------Methods---------------------
    public Knight()
    {
        mCreatureType = ECreatureType.KNIGHT;
        // Animation state names by position; the blank entries keep the later names at their
        // slots, and PlayPartsAnim stores the enum value as mAnimIndex.
        mAnimNames = new string[]
        { 
		    "Base.Idle",
            "Base.Move",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            " ",
            " ",
            " ",
            "Base.SpinAttack",
            "Base.JumpAttack",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
            "Base.BeforeStun",
            "Base.AfterStun",
            "Base.Recover",
            "Base.ThrowAttack1",
            "Base.ThrowAttack2",
            "Base.ThrowAttack3",
	    };
    }

    /// <summary>
    /// Static, so one state object is shared by all Knights and subclasses; checks such as mState
    /// != KNIGHT_GETUP_STATE rely on reference identity.
    /// </summary>
    public static CreatureState THROW_WEAPON_ATTACK1_STATE = new ThrowAttack1State();
    public static CreatureState THROW_WEAPON_ATTACK2_STATE = new ThrowAttack2State();
    public static CreatureState THROW_WEAPON_ATTACK3_STATE = new ThrowAttack3State();
    public static CreatureState KNIGHT_BORN_IDLE = new KnightBornIdleState();
    public static CreatureState KNIGHT_GETDOWN_STATE = new KnightGetDownState();
    public static CreatureState KNIGHT_LYING_STATE = new KnightLyingState();
    /// <summary>
    /// A separate KnightGetUpState instance from KNIGHT_GETUP_STATE, so the born get-up started by
    /// Activate is not matched by the get-up exclusions in Update, OnHpChange or
    /// isInFloatingToGetUpState.
    /// </summary>
    public static CreatureState KNIGHT_BORN_GETUP_STATE = new KnightGetUpState();
    public static CreatureState KNIGHT_GETUP_STATE = new KnightGetUpState();
    public static CreatureState KNIGHT_DEAD = new KnightDeadState();
    public static CreatureState JUMP_ATTACK_STATE = new JumpAttackState();

    #region 基类方法重载
    // 初始化
    public override void Init()
    {
        IsNewState = true;
        base.Init();

        // 初始化武器
        mSwordCollider = InitWeaponCollider(BoneName.KnightSword);
        mRecoverCollider = InitWeaponCollider(BoneName.KnightRecover);

        // 初始化技能
        mMeleeAttackSkill = InitNormalSkill(ESkillType.BossMeleeAttack, Creature.BOSS_MELEE_ATTACK_STATE) as NormalAttackSkill;
        mSpinAttackSkill = InitSkill(ESkillType.SpinAttack, null) as NormalAttackSkill;
        mThrowAttackSkill = InitSkill(ESkillType.ThrowAttack, null) as ThrowAttackSkill;
        InitSkill(ESkillType.RecoverAttack, null);

        // 初始化状态参数
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        // 初始化投掷武器
        ThrowWeapon = new ThrowWeaponClass();
        ThrowWeapon.Init(entityObject);

        // Thresholds scale with the Hp read after base.Init; e.g. Hp 1000 with HpEnterStun 0.2
        // gives mEnterStunHp 200, so stun starts once more than 200 HP is lost since mLastHp.
        mInfo = CreatureParameter.GetInstance().BossKnight;
        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        // Transform.FindChild returns null for a missing child, so each of these names must exist
        // or the .gameObject access throws.
        mParts = entityObject.transform.FindChild("Bossknightsan").gameObject;
        mBody = entityObject.transform.FindChild("1").gameObject;
        mShadow = entityObject.transform.FindChild("chr_shadow_2.2").gameObject;

        // Starts with the parts model shown and mAnimator pointing at the parts Animator.
        SetPartsEnable(true);
        ConditionStateManager.GetInstance().InitConditionState(this);

        // 关掉射线
        SetRayEnable(false);

        // Registers the skill states; the melee state was passed to InitNormalSkill instead.
        AddSkillState(THROW_WEAPON_ATTACK1_STATE);
        AddSkillState(THROW_WEAPON_ATTACK2_STATE);
        AddSkillState(THROW_WEAPON_ATTACK3_STATE);
        AddSkillState(SPIN_ATTACK_STATE);

    }

    // 近战攻击开始函数
    public override void OnMeleeAttack()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Attack",
            GetTransform(), Vector3.zero, GetTransform().forward,3f,true,false,1f,1f);
    }

    // 根据技能类型触发攻击判定框
    public override void DoAttack(ESkillType skill)
    {
        // Melee and spin both hit with the sword collider, and recover uses its own; other skill
        // types, such as ThrowAttack, open no collider in this method.
        if (skill == ESkillType.BossMeleeAttack)
        {
            DoAttack(mSkillList[skill], mSwordCollider);
        }
        else if (skill == ESkillType.RecoverAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
        else if (skill == ESkillType.SpinAttack)
        {
            DoAttack(mSkillList[skill], mSwordCollider);
        }
    }

    // 骑士在霸体状态确认不能状态变浮空状态
    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        // In NORMAL the knight never floats; only during STUN does the Boss rule apply.
        if (mInternalState == EInternalState.NORMAL)
            return false;
        return base.CanChangeToFloatingState(dp);
    }

    // 骑士在霸体状态确认不能状态变受击状态
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        // Hit reactions follow the same rule: NORMAL always refuses them.
        if (mInternalState == EInternalState.NORMAL)
            return false;
        return base.CanChangeToHitState(dp);
    }

    protected virtual void MyUpdate()
    {
        // In CATCH_STATE, once AttackInterval plus SkillTimeInCatch seconds have passed since the
        // last attack, the knight always switches to the first throw stage; SurvivalKnight
        // overrides this with an empty body.
        if (mState == Creature.CATCH_STATE &&
            Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            SetState(Knight.THROW_WEAPON_ATTACK1_STATE);
        }
    }

    // 每帧State的逻辑
    public override void Update()
    {
        base.Update();

        // 霸体状态超时
        if (mInternalState == EInternalState.STUN)
        {
            // Stun times out after mInfo.StunTime seconds but is held while getting down, lying,
            // getting up or dead, because LeaveStun would replace those states with RECOVER_STATE.
            if (Time.time - mStunStateStartTime > mInfo.StunTime && 
                mState != KNIGHT_GETDOWN_STATE &&
                mState != KNIGHT_LYING_STATE &&
                mState != KNIGHT_GETUP_STATE &&
                mState != KNIGHT_DEAD)
            { 
                LeaveStun();
            }
        }
        MyUpdate();
    }

    // 血量改变时的回调函数
    public override bool OnHpChange()
    {
        // Entering STUN resets mLastHp, so the leave threshold counts only damage taken while
        // stunned. E.g. mLastHp 1000, Hp 780, mEnterStunHp 200: the loss of 220 is over 200, so
        // stun starts and mLastHp becomes 780.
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
        else if (mInternalState == EInternalState.STUN && 
                 mLastHp - Hp > mLeaveStunHp)
        {
            // 离开霸体状态
            if (mState != KNIGHT_GETDOWN_STATE &&
                mState != KNIGHT_LYING_STATE &&
                mState != KNIGHT_GETUP_STATE)
            {
                // During get-down, lying or get-up the hit does not end stun and the method falls
                // through to return false; mLastHp is left unchanged, so later checks still count
                // this damage.
                LeaveStun();
                return true;
            }
        }

        return false;
    }

    public void LeaveStun()
    {
        // Clears the stun flags and resets mLastHp, so the enter-stun count restarts from the
        // current Hp.
        SetState(RECOVER_STATE);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Recovery",
            GetTransform(), Vector3.up * 3.5f, GetTransform().forward,3f,true,false,1f,1f);
        mInternalState = EInternalState.NORMAL;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    // 选择攻击技能
    public override void ChooseAttackSkill()
    {
        // Acts only when the timer is ready, and Do restarts it. E.g. SkillUseProbality 0.4 and
        // SpinAttackChance 0.5 give spin 20%, throw 20% and normal 60%; when the timer is not
        // ready CurrentSkill keeps its previous value.
        if (mChooseSkillTimer.Ready())
        {
            mChooseSkillTimer.Do();
            if (Random.value < SkillUseProbality)
            {
                if (Random.value < mInfo.SpinAttackChance)
                {
                    CurrentSkill = mSpinAttackSkill;
                }
                else
                {
                    CurrentSkill = mThrowAttackSkill;
                }
            }
            else
            {
                CurrentSkill = mNormalSkill;
            }
        }
    }

    #endregion

    /// <summary>
    /// true shows the separate parts object at its parent's origin and hides the body renderer,
    /// thrown weapon and shadow, and false reverses that; mAnimator follows whichever model is
    /// visible.
    /// </summary>
    public void SetPartsEnable(bool enable)
    {
        mParts.transform.localPosition = Vector3.zero;
        mParts.transform.localRotation = Quaternion.identity;
        mParts.SetActive(enable);
        mBody.renderer.enabled = !enable;
        ThrowWeapon.Weapon.SetActive(!enable);
        mShadow.SetActive(!enable);
        if (enable)
        {
            mAnimator = mParts.GetComponent<Animator>();
        }
        else
        {
            mAnimator = entityObject.GetComponent<Animator>();
        }
    }

    /// <summary>
    /// 部件的布娃娃
    /// </summary>
    /// <param name="enable"></param>
    public void SetRayEnable(bool enable)
    {
        // Six Plane003 objects under the leg, forearm and clavicle bones; each path must exist or
        // the .gameObject access throws.
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf/Plane003").gameObject.SetActive(enable);
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf/Plane003").gameObject.SetActive(enable);
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Plane003").gameObject.SetActive(enable);
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Plane003").gameObject.SetActive(enable);
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Plane003").gameObject.SetActive(enable);
        GetTransform().FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Plane003").gameObject.SetActive(enable);
    }

    /// <summary>
    /// Targets the parts Animator whatever mAnimator currently points at, and resets
    /// CurrentAnimTime and LastAnimTime to -1.
    /// </summary>
    public void PlayPartsAnim(ECreatureAnim AnimState)
    {
        mAnimIndex = (int)AnimState;
        mParts.GetComponent<Animator>().SetInteger("AnimState", (int)AnimState);
        CurrentAnimTime = -1;
        LastAnimTime = -1;
    }

    public override void StartGetDown()
    {
        SetState(KNIGHT_GETDOWN_STATE);
    }

    public override void StartLying()
    {
        SetState(KNIGHT_LYING_STATE);
    }

    public override void StartGetUp()
    {
        SetState(KNIGHT_GETUP_STATE);
    }

    public override void Activate()
    {
        // Activation uses the born get-up state rather than KNIGHT_GETUP_STATE.
        SetState(KNIGHT_BORN_GETUP_STATE);
    }

    public override void StartDead()
    {
        SetState(KNIGHT_DEAD);
    }

    public override bool InPlayingState()
    {
        // A dead knight is not in a playing state even when the base check passes.
        return base.InPlayingState() && mState != KNIGHT_DEAD;
    }

    public override bool IsLoseStunHPorTimeUp()
    {
        // Reports the same leave conditions that OnHpChange and Update use, but without their
        // state exclusions.
        return mInternalState == EInternalState.STUN &&
            (mLastHp - Hp > mLeaveStunHp ||
                Time.time - mStunStateStartTime > mInfo.StunTime);
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // Blade sound for sword and thrown-weapon hits; RecoverAttack hits play no sound here.
        if (skillType == ESkillType.BossMeleeAttack ||
            skillType == ESkillType.ThrowAttack ||
            skillType == ESkillType.SpinAttack)
        {
            target.PlaySound(ESoundName.sound_hit_blade);
        }
    }

    //===============for Activate================
    protected override bool isInFloatingToGetUpState()
    {
        // Adds the knight's own get-down, lying and get-up states to the base floating state.
        return mState == Creature.FLOATING_STATE ||
            mState == KNIGHT_GETDOWN_STATE ||
            mState == KNIGHT_GETUP_STATE ||
            mState == KNIGHT_LYING_STATE;
    }
}
