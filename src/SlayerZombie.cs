/*
 * Sets up a sword-wielding assistant with a four-hit melee combo, SwordBlast and BloodySlash. It
 * uses two colliders: the right-hand weapon for melee and BloodySlash, and a separate blast
 * collider for SwordBlast and SuperBlast. Init depends on InitCollider having assigned
 * mBlastCollider. The collider's local position is cached in a static field shared by every
 * instance. A kill with BloodySlash heals the slayer by a fraction of its maximum health.
 */
using UnityEngine;

public class SlayerZombie : Assistant
{
    BloodySlashSkill mBloodySlash = null;
    SwordBlastSkill mSwordBlastSkill = null;

    Collider mBlastCollider = null;
    /// <summary>
    /// Static, so the value is shared by all SlayerZombie instances and outlives each of them.
    /// </summary>
    static Vector3 mBlastColliderPosition;

    public SlayerZombie()
        : base()
    {
        mCreatureType = ECreatureType.SLAYER_ZOMBIE;
        mAnimNames = new string[(int)EAnimNames.Count] {
            "Base.Idle",
            "Base.run",
            "Base.Attack1",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack2",
            "Base.Attack3",
            "Base.Attack4",
            "Base.SwordBlast",
            "Base.BloodySlash",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown"
        };
    }

    protected override float HelpAttackSpeedRatio
    {
        get
        {
            // A fixed 1.5 multiplier for help attacks, overriding the base value.
            return 1.5f;
        }
    }

    public override void Init()
    {
        base.Init();

        // Records the blast collider's local position once: the first time it lies at least about
        // 0.32 from the origin (squared length 0.1). Later instances reuse that value even if
        // their own collider has moved. mBlastCollider must already be set, or this throws.
        if (mBlastColliderPosition.sqrMagnitude < 0.1f)
        {
            mBlastColliderPosition = mBlastCollider.transform.localPosition;
        }

        InitSkill(ESkillType.CreatureMeleeAttack);
        InitSkill(ESkillType.CreatureMeleeAttack1);
        InitSkill(ESkillType.CreatureMeleeAttack2);
        InitSkill(ESkillType.CreatureMeleeAttack3);
        mSwordBlastSkill = InitSkill(ESkillType.SwordBlast, SWORD_BLAST_STATE) as SwordBlastSkill;
        // SwordBlast receives the live collider transform together with the cached local position.
        mSwordBlastSkill.ColliderTransform = mBlastCollider.transform;
        mSwordBlastSkill.ColliderLocalPosition = mBlastColliderPosition;
        mBloodySlash = InitSkill(ESkillType.BloodySlash, BLOODY_SLASH_STATE) as BloodySlashSkill;

        mHelpAttackStates[0] = ASSISTANT_MELEE_ATTACK_STATE;
        mHelpAttackStates[1] = ASSISTANT_MELEE_ATTACK1_STATE;
        mHelpAttackStates[2] = ASSISTANT_MELEE_ATTACK2_STATE;
        mHelpAttackStates[3] = ASSISTANT_MELEE_ATTACK3_STATE;
        // The first melee skill is fetched back by type, since it is not kept in a field.
        SetNormalSkill(GetSkill(ESkillType.CreatureMeleeAttack), ASSISTANT_MELEE_ATTACK_STATE);
		SetRandomSkill();

        // 屏蔽heart_shaker传来的对重击的处理
        mIsHitOnNormalCritical = false;
    }

    public override void InitCollider()
    {
        mRightCollider = InitWeaponCollider(EWeaponPosition.RIGHT);
        mBlastCollider = InitWeaponCollider(BoneName.SlayerBlastCollider, false);
    }

    public override void DoAttack(ESkillType skillType)
    {
        // The skill is looked up before branching. Types outside both groups do nothing.
        ICharacterSkill skill = GetSkill(skillType);
        if (skillType == ESkillType.CreatureMeleeAttack ||
            skillType == ESkillType.CreatureMeleeAttack1 ||
            skillType == ESkillType.CreatureMeleeAttack2 ||
            skillType == ESkillType.CreatureMeleeAttack3 ||
            skillType == ESkillType.BloodySlash)
        {
            DoAttack(skill, mRightCollider);
        }
        else if (skillType == ESkillType.SwordBlast ||
                skillType == ESkillType.SuperBlast)
        {
            DoAttack(skill, mBlastCollider);
        }
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // BloodySlash is not in this list, so its hits play no sound here.
        if (skillType == ESkillType.CreatureMeleeAttack ||
            skillType == ESkillType.CreatureMeleeAttack1 ||
            skillType == ESkillType.CreatureMeleeAttack2 ||
            skillType == ESkillType.CreatureMeleeAttack3 ||
            skillType == ESkillType.SwordBlast ||
            skillType == ESkillType.SuperBlast)
        {
            target.PlaySound(ESoundName.sound_hit_blade);
        }
    }

    public override void OnMeleeAttack()
    {
        VFXManager.GetInstance().CreateTimeScaledObject(
            "ZB_effect/vfx_slayer_attack1", this, Vector3.zero, -1.0f, true);
    }

    public override void OnMeleeAttack1()
    {
        VFXManager.GetInstance().CreateTimeScaledObject(
            "ZB_effect/vfx_slayer_attack2", this, Vector3.zero, -1.0f, true);
    }

    public override void OnMeleeAttack2()
    {
        VFXManager.GetInstance().CreateTimeScaledObject(
            "ZB_effect/vfx_slayer_attack3", this, Vector3.zero, -1.0f, true);
    }

    public override void OnMeleeAttack3()
    {
        GameObject vfx = VFXManager.GetInstance().CreateTimeScaledObject(
            "ZB_effect/vfx_slayer_attack4", this, Vector3.zero, -1.0f, true);
        // Only the fourth combo effect is handed to AddVFXObject; the first three are not
        // registered.
        AddVFXObject(vfx);
    }

    public override void OnKilledTarget(GameUnit target, ESkillType skillType)
    {
        if (skillType == ESkillType.BloodySlash)
        {
            float totalHp = MaxHp;
            // For example, MaxHp 1000 and SelfHeal 0.05 restore 50 on each BloodySlash kill.
            OnHeal(this, totalHp * mBloodySlash.SelfHeal, null);
        }
    }
}
