/*
 * Sets up an assistant zombie with four melee swings, a shield bash and a three-stage whirlwind
 * blade, and routes each skill to the hand collider that deals its hits. Init calls base.Init,
 * registers the skills, adds the later whirlwind states, fills the four help-attack slots and then
 * picks a random skill. DoAttack picks the right or left collider by skill type, OnHitTarget plays
 * a matching sound on the target, and each OnMeleeAttack hook spawns its own time-scaled effect.
 */
using UnityEngine;

public class SoldierZombie : Assistant
{
	private NormalAttackSkill mMeleeAttack;
    private NormalAttackSkill mMeleeAttack1;
    private NormalAttackSkill mMeleeAttack2;
    private NormalAttackSkill mMeleeAttack3;
	private ShieldBashSkill mShieldBashSkill;
    private ShieldBashSkill mDeadlyBashSkill;
	private WhirlWindBladeSkill mWhirlWindBladeSkill;
	private StormBladeSkill mStormBladeSkill;

    public SoldierZombie()
	{		
		mCreatureType = ECreatureType.SOLDIER_ZOMBIE;
		
        // The position of each entry matters; blank entries keep the later names at their
        // positions.
        mAnimNames = new string[]{"Base.Idle","Base.Move","Base.Attack","Base.BeHit","Base.Stun","Base.Floating","Base.Dead",
                                    "Base.Attack1","Base.Attack2","Base.Attack3","Base.ShieldBash","Base.WhirlWindBlade",
                                    "Base.Lying","Base.GetUp","Base.GetDown","Base.Power21","Base.Power22","Base.Power23"};
	}

    public override void Init()
	{
        base.Init();

        mMeleeAttack = InitSkill(ESkillType.CreatureMeleeAttack, null) as NormalAttackSkill;
        mMeleeAttack1 = InitSkill(ESkillType.CreatureMeleeAttack1, null) as NormalAttackSkill;
        mMeleeAttack2 = InitSkill(ESkillType.CreatureMeleeAttack2, null) as NormalAttackSkill;
        mMeleeAttack3 = InitSkill(ESkillType.CreatureMeleeAttack3, null) as NormalAttackSkill;
        mShieldBashSkill = InitSkill(ESkillType.ShieldBash, Creature.SHIELD_BASH_STATE) as ShieldBashSkill;
		mWhirlWindBladeSkill = InitSkill(ESkillType.WhirlWindBlade, Creature.ASSISTANT_WHIRLWIND_BLADE_STATE1) as WhirlWindBladeSkill;

        mShieldBashSkill.ExtraSpeedRatio = 1.0f;

		// Whirlwind stage 1 is bound through InitSkill; stages 2 and 3 are registered as skill
		// states here.
		AddSkillState(Creature.ASSISTANT_WHIRLWIND_BLADE_STATE2);
		AddSkillState(Creature.ASSISTANT_WHIRLWIND_BLADE_STATE3);

        SetNormalSkill(mMeleeAttack, Assistant.ASSISTANT_MELEE_ATTACK_STATE);
        // Help-attack slots 0 to 3 hold the four melee states in order.
        mHelpAttackStates[0] = Assistant.ASSISTANT_MELEE_ATTACK_STATE;
        mHelpAttackStates[1] = Assistant.ASSISTANT_MELEE_ATTACK1_STATE;
        mHelpAttackStates[2] = Assistant.ASSISTANT_MELEE_ATTACK2_STATE;
        mHelpAttackStates[3] = Assistant.ASSISTANT_MELEE_ATTACK3_STATE;

        // Runs after every skill above is registered.
        SetRandomSkill();
	}

    public override void InitCollider()
	{
        mRightCollider = InitWeaponCollider(EWeaponPosition.RIGHT);
        mLeftCollider = InitWeaponCollider(EWeaponPosition.LEFT);
	}

    public override void DoAttack(ESkillType skill)
    {
        // The right hand strikes for melee 0, 1 and 3, whirlwind and storm blade; the left hand
        // strikes for melee 2 and both bashes.
        if(skill==ESkillType.CreatureMeleeAttack)
        {
            DoAttack(mMeleeAttack, mRightCollider);
        }
        else if(skill==ESkillType.CreatureMeleeAttack1)
        {
            DoAttack(mMeleeAttack1, mRightCollider);
        }
        else if(skill==ESkillType.CreatureMeleeAttack2)
        {
            DoAttack(mMeleeAttack2, mLeftCollider);
        }
        else if(skill==ESkillType.CreatureMeleeAttack3)
        {
            DoAttack(mMeleeAttack3, mRightCollider);
        }
        else if (skill == ESkillType.ShieldBash)
        {
            DoAttack(mShieldBashSkill, mLeftCollider);
        }
        else if(skill==ESkillType.DeadlyBash)
        {
            DoAttack(mDeadlyBashSkill, mLeftCollider);
        }
        else if (skill == ESkillType.WhirlWindBlade)
        {
            DoAttack(mWhirlWindBladeSkill, mRightCollider);
        }
        else if(skill==ESkillType.StormBlade)
        {
            DoAttack(mStormBladeSkill, mRightCollider);
        }
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // Blade sound for the right-hand cuts, blunt for melee 2, shield sound for the bashes;
        // other skill types make no sound here.
        if (skillType == ESkillType.CreatureMeleeAttack || 
            skillType == ESkillType.CreatureMeleeAttack1 || 
            skillType == ESkillType.CreatureMeleeAttack3 ||
            skillType==ESkillType.WhirlWindBlade)
        {
            target.PlaySound(ESoundName.sound_hit_blade);
        }
        else if (skillType == ESkillType.CreatureMeleeAttack2)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
        else if (skillType == ESkillType.ShieldBash || skillType == ESkillType.DeadlyBash)
        {
            target.PlaySound(ESoundName.sound_shield);
        }
    }

    /// <summary>
    /// Each melee hook spawns an effect named for its swing, attached to this unit and time-scaled.
    /// </summary>
    public override void OnMeleeAttack()
    {
        VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_ZomSoldier_Attack_001", this, Vector3.zero, -1f, true, false);
    }

    public override void OnMeleeAttack1()
    {
        VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_ZomSoldier_Attack_002", this, Vector3.zero, -1f, true, false);
    }

    public override void OnMeleeAttack2()
    {
        VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_ZomSoldier_Attack_003", this, Vector3.zero, -1f, true, false);
    }

    public override void OnMeleeAttack3()
    {
        VFXManager.GetInstance().CreateTimeScaledObject("ZB_effect/vfx_ZomSoldier_Attack_004", this, Vector3.zero, -1f, true, false);
    }
}
