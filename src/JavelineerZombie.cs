/*
 * Configures a spear-wielding assistant that fights in melee at close range. It switches to a
 * ranged attack when its target is beyond melee range. InitCollider assigns the spear collider,
 * which every DoAttack call uses and which is also exposed as the weapon object.
 */
using UnityEngine;

public class JavelineerZombie : Assistant
{
    public JavelineerZombie() : base()
    {
        mCreatureType = ECreatureType.JAVELINEER_ZOMBIE;
        // Unlike the tables sized by EAnimNames.Count, this one takes its length from its 19
        // entries. GetRangeAttackAnim reads it by an enum value, so entry order must match
        // EAnimNames.
        mAnimNames = new string[] {
            "Base.Idle",
            "Base.Move",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack1",
            "Base.Attack2",
            "Base.Attack3",
            "Base.ShootingStar",
            "Base.Power2",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
            " ",
            " ",
            " ",
            "Base.RangeAttack"
        };
    }

    public override void Init()
    {
        base.Init();
        NormalAttackSkill mNormalAttackSkill = InitSkill(ESkillType.CreatureMeleeAttack) as NormalAttackSkill;
        InitSkill(ESkillType.CreatureRangeAttack);
        InitSkill(ESkillType.CreatureMeleeAttack1);
        InitSkill(ESkillType.CreatureMeleeAttack2);
        InitSkill(ESkillType.CreatureRangeAttack3);
        InitSkill(ESkillType.ShootingStar, SHOOTING_STAR_STATE);
        InitSkill(ESkillType.MegaStar, MEGA_STAR_STATE);

        ShouldHideWeapon = true;

        SetNormalSkill(mNormalAttackSkill, ASSISTANT_MELEE_ATTACK_STATE);

        // Slot 3 holds a range attack state, placed after the three melee states.
        mHelpAttackStates[0] = ASSISTANT_MELEE_ATTACK_STATE;
        mHelpAttackStates[1] = ASSISTANT_MELEE_ATTACK1_STATE;
        mHelpAttackStates[2] = ASSISTANT_MELEE_ATTACK2_STATE;
        mHelpAttackStates[3] = ASSISTANT_RANGE_ATTACK4;
    }

    public override void InitCollider()
    {
        mRightCollider = InitWeaponCollider(BoneName.JavelineerSpear);
        Weapon = mRightCollider.gameObject;
    }

    public override void DoAttack(ESkillType skill)
    {
        // Looks the skill up by type and always swings the spear collider, whatever the skill.
        DoAttack(mSkillList[skill], mRightCollider);
    }

    public override void StartNormalAttack()
    {
        if (mTarget != null)
        {
            float range = GetParam(EParamName.MELEE_ATTACK_RANGE);
            // The range is squared so it can be compared with SqrMagnitude without a square root.
            // For example, range 3 gives 9, so a target 4 away (16) gets RANGE_ATTACK_STATE. A
            // target exactly at range also goes ranged, because the test is strict.
            range *= range;
            if (Vector3.SqrMagnitude(GetPosition() - mTarget.GetPosition()) < range)
            {
                SetState(mNormalSkill.mCreatureState);
            }
            else
            {
                SetState(RANGE_ATTACK_STATE);
            }
        }
        else
        {
            // With no target, the normal skill state is used.
            SetState(mNormalSkill.mCreatureState);
        }
    }

    public override int GetRangeAttackAnim()
    {
        return (int)EAnimNames.RangeAttack;
    }
}
