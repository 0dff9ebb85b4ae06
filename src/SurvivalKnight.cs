/*
 * Extends Knight for survival play: it runs on the whole body model instead of the parts model,
 * adds a jump attack, and picks special skills from weighted tables instead of Knight's fixed
 * spin-or-throw roll. Knight.Update still runs the stun logic. Because MyUpdate is emptied, this
 * class's Update alone chooses the catch-state attack.
 */
using UnityEngine;

public class SurvivalKnight : Knight
{
    //---------------------Fields---------------------
    private JumpAttackSkill mJumpAttackSkill;
    private SurvivalKnightEnemyInfo mInfo;
    //---------------------Properties---------------------

    //---------------------Methods---------------------
    public SurvivalKnight()
    {
        mCreatureType = ECreatureType.SURVIVAL_KNIGHT;
        // Replaces the name array set by Knight's constructor, which runs first.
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

    #region 基类方法重载

    // 初始化
    public override void Init()
    {
        base.Init();

        // Knight.Init shows the parts model; this call switches to the body model, which moves
        // mAnimator to the entity's Animator.
        SetPartsEnable(false);

        // 初始化技能
        mJumpAttackSkill = InitSkill(ESkillType.JumpAttack, null) as JumpAttackSkill;

        // 初始化法线指示器
        Mark = ObjectPool.sGetInstance().Allocate("ZB_effect/vfx_Target", false);
        Mark.SetActive(false);
        Mark.transform.localScale = new Vector3(0.5f, 1f, 0.5f);

        mInfo = CreatureParameter.GetInstance().SurvivalKnight;
        // Each chance table pairs a special skill with its configured chance, and the table is
        // passed to GetRandomSkill.
        mSkillChanceArray = new SkillChanceData[3];
        mSkillChanceArray[0].chance = mInfo.SpinAttackChance;
        mSkillChanceArray[0].skill = mSpinAttackSkill;
        mSkillChanceArray[1].chance = mInfo.ThrowAttackChance;
        mSkillChanceArray[1].skill = mThrowAttackSkill;
        mSkillChanceArray[2].chance = mInfo.JumpAttackChance;
        mSkillChanceArray[2].skill = mJumpAttackSkill;

        mCatchSkillChanceArray = new SkillChanceData[2];
        mCatchSkillChanceArray[0].chance = mInfo.ThrowAttackChance;
        mCatchSkillChanceArray[0].skill = mThrowAttackSkill;
        mCatchSkillChanceArray[1].chance = mInfo.JumpAttackChance;
        mCatchSkillChanceArray[1].skill = mJumpAttackSkill;

        AddSkillState(THROW_WEAPON_ATTACK1_STATE);
        AddSkillState(THROW_WEAPON_ATTACK2_STATE);
        AddSkillState(THROW_WEAPON_ATTACK2_STATE);
        AddSkillState(SPIN_ATTACK_STATE);
        AddSkillState(JUMP_ATTACK_STATE);

        // Uses the knight's audio events rather than ones for its own type.
        mAudioEvent = AudioAnimEventBehaviour.GetAudioEvent(ECreatureType.KNIGHT);
    }

    public override void ChooseAttackSkill()
    {
        // Gates the choice with Ready2 and does not call Do, unlike Knight.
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
    // 根据技能类型触发攻击判定框
    public override void DoAttack(ESkillType skill)
    {
        // Knight already handles melee, recover and spin; this adds only the jump attack, which
        // also hits with the sword.
        base.DoAttack(skill);
        if (skill == ESkillType.JumpAttack)
        {
            DoAttack(mSkillList[skill], mSwordCollider);
        }
    }

    /// <summary>
    /// Left empty so that Knight.Update does not force the throw attack in CATCH_STATE.
    /// </summary>
    protected override void MyUpdate()
    {
    }

    public override void Update()
    {
        base.Update();
        if (mState == Creature.CATCH_STATE &&
            Time.time - mLastAttackTime > AttackInterval + mInfo.SkillTimeInCatch)
        {
            // The catch-state attack is drawn from mSkillChanceArray, and the new state is the
            // chosen skill's mCreatureState.
            ICharacterSkill s = GetRandomSkill(mSkillChanceArray);
            SetState(s.mCreatureState);
        }
    }
    #endregion
}
