/*
 * Drives a stone giant boss that is never launched and refuses hit reactions until heavy damage
 * puts it into STUN, using the same HP-loss thresholds as the knight. Init wires the fist and
 * recover colliders, a hidden stone weapon, the rush and throw-stone skills, the HP thresholds and
 * a pooled target marker. Update handles the catch-state attack, the step from rush stage 2 to
 * stage 3 and the stun timeout. OnHpChange and LeaveStun move mInternalState between NORMAL and
 * STUN, each resetting mLastHp. SurvivalStoneGiant also registers the static ShakeState.
 */
using UnityEngine;

/// <summary>
/// Abstract predicate over a Creature; each subclass decides when IsTriggered holds.
/// </summary>
public abstract class BaseCompareCondition
{
    public abstract bool IsTriggered(Creature creature);
}

public class StoneGiant : Boss
{
    public enum EInternalState
    {
        NORMAL,
        STUN,
    }

    /// <summary>
    /// A static state instance shared across instances; SurvivalStoneGiant registers this same
    /// object for its shake attack.
    /// </summary>
    public static CreatureState ShakeState = new ShakeAttackState();

    //---------------------Fields---------------------
    private Collider mFistCollider;
    // 治疗团
    private Collider mRecoverCollider;
    // Boss近战攻击技能
    private NormalAttackSkill mMeleeAttackSkill;
    private RushSkill mRushSkill;
    private ThrowStoneSkill mThrowStoneSkill;

    private StoneGiantEnemyInfo mInfo;
    // 内部状态（只有２种：普通，硬直）
    private EInternalState mInternalState = EInternalState.NORMAL;
    // 进入霸体状态的时间
    private float mStunStateStartTime = 0;
    /// <summary>
    /// Hp at the last phase change; the loss checked against both thresholds is mLastHp minus Hp.
    /// </summary>
    private int mLastHp = 0;
    private int mEnterStunHp;
    private int mLeaveStunHp;

    //---------------------Properties---------------------

    //---------------------Methods---------------------
    public StoneGiant()
    {
        mCreatureType = ECreatureType.STONE_GIANT;
        // The blank entries keep the later names at their positions.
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
        // The stone object's collider object becomes Weapon, and its renderer is turned off so the
        // stone starts invisible.
        Weapon = InitWeaponCollider(BoneName.StoneObject).gameObject;
        Weapon.renderer.enabled = false;		// 关闭模型

        // 初始化技能
        mMeleeAttackSkill = InitNormalSkill(ESkillType.BossMeleeAttack, Creature.BOSS_MELEE_ATTACK_STATE) as NormalAttackSkill;
        InitSkill(ESkillType.RecoverAttack, null);
        mRushSkill = InitSkill(ESkillType.RushAttack, null) as RushSkill;
        mRushSkill.VFXName = "ZB_effect/vfx_Bossstoneman_Rush_dust";
        mThrowStoneSkill = InitSkill(ESkillType.ThrowStoneAttack, null) as ThrowStoneSkill;

        // 初始化状态参数
        mIsHitOnNormalCritical = false;
        mIsHitOnHelpAttack = false;
        IsAttackOnIdleTimeOut = true;

        ConditionStateManager.GetInstance().InitConditionState(this);

        // Thresholds come from the Hp read after base.Init; e.g. Hp 2000 and HpLeaveStun 0.1 give
        // mLeaveStunHp 200, so stun ends after more than 200 further damage.
        mInfo = CreatureParameter.GetInstance().BossStoneGiant;
        mLastHp = Hp;
        mEnterStunHp = (int)(mInfo.HpEnterStun * Hp);
        mLeaveStunHp = (int)(mInfo.HpLeaveStun * Hp);

        // 初始化法线指示器
        Mark = ObjectPool.sGetInstance().Allocate("ZB_effect/vfx_Target", false);
        Mark.SetActive(false);
        Mark.transform.localScale = Vector3.one;

        AddSkillState(Creature.RUSH_ATTACK1_STATE);
        AddSkillState(Creature.RUSH_ATTACK2_STATE);
        AddSkillState(Creature.RUSH_ATTACK3_STATE);
        AddSkillState(Creature.THROW_ATTACK1_STATE);
        AddSkillState(Creature.THROW_ATTACK2_STATE);
        AddSkillState(Creature.THROW_ATTACK3_STATE);
    }

    public override void Update()
    {
        base.Update();

        // In CATCH_STATE, once AttackInterval plus SkillTimeInCatch has passed since the last
        // attack, the giant rolls against RushAttackChance; e.g. 0.3 starts rush stage 1 on 30% of
        // rolls and throw stage 1 on the rest.
        if (mState == Creature.CATCH_STATE 
            && Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            if (Random.value < mInfo.RushAttackChance)
            {
                SetState(Creature.RUSH_ATTACK1_STATE);
            }
            else
            {
                SetState(Creature.THROW_ATTACK1_STATE);
            }
        }

        // 冲撞2阶段时间到，切换到3阶段
        else if (mState == RUSH_ATTACK2_STATE 
            && Time.time - StateStartTime > mRushSkill.Duration
            && CurrentAnimTime > 0.8f)
        {
            // Rush stage 2 ends only when mRushSkill.Duration has passed since the state began and
            // the animation time is past 0.8; this branch is skipped in any frame where the catch
            // branch fires.
            SetState(Creature.RUSH_ATTACK3_STATE);
        }

        // 霸体状态超时
        if (mInternalState == EInternalState.STUN)
        {
            // Stun times out only while InPlayingState holds, so the timeout waits until the giant
            // is back in a playing state.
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
        // Rush attacks hit with the recover collider rather than the fist; throw-stone opens no
        // collider in this method.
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

    // 实现成不能浮空不能受击
    public override bool CanChangeToFloatingState(DamageProperty dp)
    {
        // Never launched, in either phase.
        return false;
    }

    // 霸体状态确认不能状态变受击状态
    public override bool CanChangeToHitState(DamageProperty dp)
    {
        // In NORMAL hit reactions are always refused; in STUN Boss decides.
        if (mInternalState == EInternalState.NORMAL)
            return false;
        return base.CanChangeToHitState(dp);
    }

    // 选择攻击技能
    public override void ChooseAttackSkill()
    {
        // Same split as Knight: e.g. SkillUseProbality 0.5 and RushAttackChance 0.4 give rush 20%,
        // throw-stone 30% and normal 50%.
        if (mChooseSkillTimer.Ready())
        {
            mChooseSkillTimer.Do();
            if (Random.value < SkillUseProbality)
            {
                if (Random.value < mInfo.RushAttackChance)
                {
                    CurrentSkill = mRushSkill;
                }
                else
                {
                    CurrentSkill = mThrowStoneSkill;
                }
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
        // Unlike Knight, leaving STUN through damage has no state exclusion.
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
            LeaveStun();
            return true;
        }

        return false;
    }

    public void LeaveStun()
    {
        // Uses the knight recovery effect through the shorter CreateObject overload.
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
        // Blunt hit sound for all four skill types; rush hits also spawn an effect on the target.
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
        // Shows a ready effect at the giant's position when a throw-stone or rush skill is cast.
        if (CurrentSkill == mThrowStoneSkill || CurrentSkill == mRushSkill)
        {
            VFXManager.GetInstance().CreateObject(
                "ZB_effect/ZB_MagicReady_001",
                GetPosition(),
                3f,
                true,
                false,
                3f);
        }
    }

}
