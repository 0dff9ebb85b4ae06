/*
 * Drives the survival stone giant, which follows StoneGiant's phase rules: it is never launched,
 * it refuses hit reactions in NORMAL, and it enters and leaves STUN by HP loss measured from
 * mLastHp. Init adds a shake attack and builds one weighted table of rush, throw-stone and shake.
 * Both the catch-state attack in Update and ChooseAttackSkill draw from that table. The shake
 * attack reuses StoneGiant's static ShakeState, and the stun timeout in Update fires only while
 * InPlayingState holds.
 */
using UnityEngine;

public class SurvivalStoneGiant : Boss
{
    public enum EInternalState
    {
        NORMAL,
        STUN,
    }

    //---------------------Fields---------------------
    private Collider mFistCollider;
    // 治疗团
    private Collider mRecoverCollider;
    // Boss近战攻击技能
    private NormalAttackSkill mMeleeAttackSkill;
    public RushSkill mRushSkill;
    private ThrowStoneSkill mThrowStoneSkill;
    private NormalAttackSkill mShakeSkill;

    private SurvivalStoneGiantEnemyInfo mInfo;
    // 内部状态（只有２种：普通，硬直）
    private EInternalState mInternalState = EInternalState.NORMAL;
    // 进入霸体状态的时间
    private float mStunStateStartTime = 0;
    private int mLastHp = 0;
    private int mEnterStunHp;
    private int mLeaveStunHp;
    //---------------------Properties---------------------

    //---------------------Methods---------------------
    public SurvivalStoneGiant()
    {
        mCreatureType = ECreatureType.SURVIVAL_STONE_GIANT;
        mAnimNames = new string[]
        { 
		    "Base.Idle",
            "Base.Move",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            " ",
            "Base.Dead",
            " ",
            " ",
            " ",
            "Base.Shake",
            " ",
            " ",
            " ",
            " ",
            "Base.BeforeStun",
            "Base.AfterStun",
            "Base.Recover",
            "Base.ThrowAttack1",
            "Base.ThrowAttack2",
            "Base.ThrowAttack3",
            "Base.RushAttack1",
            "Base.RushAttack2",
            "Base.RushAttack3",
	    };
    }

    #region 基类方法重载
    // 初始化
    public override void Init()
    {
        IsNewState = true;
        base.Init();

        // 初始化武器
        mFistCollider = InitWeaponCollider(BoneName.StoneGiantFist);
        mRecoverCollider = InitWeaponCollider(BoneName.StoneGiantRecover);
        // Weapon takes the stone object's collider object and is hidden at the start.
        Weapon = InitWeaponCollider(BoneName.StoneObject).gameObject;
        Weapon.renderer.enabled = false;		// 关闭模型

        // 初始化技能
        mMeleeAttackSkill = InitNormalSkill(ESkillType.BossMeleeAttack, Creature.BOSS_MELEE_ATTACK_STATE) as NormalAttackSkill;
        InitSkill(ESkillType.RecoverAttack, null);
        mRushSkill = InitSkill(ESkillType.RushAttack, null) as RushSkill;
        mRushSkill.VFXName = "ZB_effect/vfx_Bossstoneman_Rush_dust";
        mThrowStoneSkill = InitSkill(ESkillType.ThrowStoneAttack, null) as ThrowStoneSkill;
        mShakeSkill = InitSkill(ESkillType.ShakeAttack, null) as NormalAttackSkill;

        // 初始化状态参数
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        // mInfo is read before the thresholds and the skill table use it; e.g. Hp 1500 and
        // HpEnterStun 0.2 give mEnterStunHp 300.
        mInfo = CreatureParameter.GetInstance().SurvivalStoneGiant;
        ConditionStateManager.GetInstance().InitConditionState(this);
        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        // 初始化法线指示器
        Mark = ObjectPool.sGetInstance().Allocate("ZB_effect/vfx_Target", false);
        Mark.SetActive(false);
        Mark.transform.localScale = Vector3.one;
        // Rush, throw-stone and shake with their configured chances; Update and ChooseAttackSkill
        // both pass this table to GetRandomSkill.
        mSkillChanceArray = new SkillChanceData[3];
        mSkillChanceArray[0].chance = mInfo.RushAttackChance;
        mSkillChanceArray[0].skill = mRushSkill;
        mSkillChanceArray[1].chance = mInfo.ThrowStoneAttackChance;
        mSkillChanceArray[1].skill = mThrowStoneSkill;
        mSkillChanceArray[2].chance = mInfo.ShakeAttackChance;
        mSkillChanceArray[2].skill = mShakeSkill;


        AddSkillState(Creature.RUSH_ATTACK1_STATE);
        AddSkillState(Creature.RUSH_ATTACK2_STATE);
        AddSkillState(Creature.RUSH_ATTACK3_STATE);
        AddSkillState(Creature.THROW_ATTACK1_STATE);
        AddSkillState(Creature.THROW_ATTACK2_STATE);
        AddSkillState(Creature.THROW_ATTACK3_STATE);
        // Reuses StoneGiant's shared state object for the shake attack.
        AddSkillState(StoneGiant.ShakeState);

        // Uses the stone giant's audio events.
        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(ECreatureType.STONE_GIANT);
    }

    public override void Update()
    {
        base.Update();

        if (mState == Creature.CATCH_STATE
            && Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            // In CATCH_STATE, once AttackInterval plus SkillTimeInCatch has passed, the chosen
            // skill's mCreatureState becomes the new state.
            ICharacterSkill s = GetRandomSkill(mSkillChanceArray);
                SetState(s.mCreatureState);
        }

        // 霸体状态超时
        if (mInternalState == EInternalState.STUN)
        {
            // Stun times out only while InPlayingState holds.
            if (Time.time - mStunStateStartTime > mInfo.StunTime && InPlayingState())
            {
                LeaveStun();
            }
        }
    }

    // 近战攻击开始函数
    public override void OnMeleeAttack()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossStoneman_Attack",
                GetTransform(), Vector3.zero, GetTransform().forward, 3f, true, false, 1f, 1f);
    }

    // 根据技能类型触发攻击判定框
    public override void DoAttack(ESkillType skill)
    {
        // Rush and shake both hit with the recover collider; throw-stone opens no collider in this
        // method.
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
        else if (skill == ESkillType.ShakeAttack)
        {
            DoAttack(mSkillList[skill], mRecoverCollider);
        }
    }

    // 实现成不能浮空不能受击
    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        // Never launched, in either phase.
        return false;
    }

    // 霸体状态确认不能状态变受击状态
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        // In NORMAL hit reactions are refused; in STUN Boss decides.
        if (mInternalState == EInternalState.NORMAL)
            return false;
        return base.CanChangeToHitState(dp);
    }

    // 选择攻击技能
    public override void ChooseAttackSkill()
    {
        // Ready2 gates the choice, and Do is not called here.
        if (mChooseSkillTimer.Ready2())
        {
            if (Random.value < SkillUseProbality)
            {
                CurrentSkill = GetRandomSkill(mSkillChanceArray);
            }
            else
            {
                CurrentSkill = mNormalSkill;
            }
        }
    }
    // 血量改变时的回调函数
    public override bool OnHpChange()
    {
        // Enters STUN once the loss since mLastHp exceeds mEnterStunHp, then resets mLastHp so
        // that leaving counts only later damage. E.g. mLastHp 1500, Hp 1180 and threshold 300: the
        // loss of 320 enters STUN, and mLastHp becomes 1180.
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
            // Leaving through damage has no state exclusion and returns true.
            LeaveStun();
            return true;
        }

        return false;
    }

    public void LeaveStun()
    {
        // Resetting mLastHp here makes the next entry into STUN count damage from this point.
        SetState(Creature.RECOVER_STATE);
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Recovery",
            GetTransform(), Vector3.up * 3.5f, GetTransform().forward);
        mInternalState = EInternalState.NORMAL;
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        mLastHp = Hp;
    }

    #endregion

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // Blunt sound for these four types, and rush hits add an effect on the target; shake hits
        // play no sound here.
        if (skillType == ESkillType.BossMeleeAttack ||
            skillType == ESkillType.RushAttack ||
            skillType == ESkillType.ThrowStoneAttack ||
            skillType == ESkillType.RecoverAttack)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
            if (skillType == ESkillType.RushAttack)
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Bossstoneman_BeRush",
                    target.GetTransform(), Vector3.zero, target.GetTransform().forward, 5f, false, false);
            }

        }
    }

    public override void OnSkillCast()
    {
        // Ready effect for throw-stone or rush casts, passing 2.0 as the last argument where
        // StoneGiant passes 3; shake casts get no effect.
        if (CurrentSkill == mThrowStoneSkill || CurrentSkill == mRushSkill)
        {
            VFXManager.GetInstance().CreateObject(
                "ZB_effect/ZB_MagicReady_001",
                GetPosition(),
                3f,
                true,
                false,
                2.0f);
        }
    }
}
