/*
 * Sets up an assistant zombie with four melee swings, a three-stage claw dance and a shocking hit
 * that pushes what it strikes. Init registers the skills, several only by type, and later looks
 * them up through GetSkill when DoAttack picks the hand collider. The finishing dance stages check
 * both hands. HandleMessage runs chained left or right hand checks with HitNum reset first.
 * OnHitTarget plays sounds and applies the push only to units that are neither bosses nor the
 * player.
 */
using UnityEngine;

public class ZealotZombie : Assistant
{
	private NormalAttackSkill mMeleeAttack;	
	private ClawDanceSkill mClawDanceSkill;
	private ShockingHitPushSkill mShockingHitPushSkill;

    public ZealotZombie()
	{		
		mCreatureType = ECreatureType.ZEALOT_ZOMBIE;
		
        // The position of each entry matters; blank entries keep the later names at their
        // positions.
        mAnimNames = new string[]{"Base.Idle","Base.run","Base.Attack","Base.BeHit","Base.Stun","Base.Floating","Base.Dead",
                                "Base.Attack1","Base.Attack2","Base.Attack3"," ","Base.ShockingHit","Base.Lying","Base.GetUp","Base.GetDown",
                                    "Base.Power1","Base.Power2","Base.Power3"," "};
	}

	public override void Init()
	{
        base.Init();

        mMeleeAttack = InitSkill(ESkillType.CreatureMeleeAttack, null) as NormalAttackSkill;
        // Registered without a stored field; DoAttack fetches these through GetSkill.
        InitSkill(ESkillType.CreatureMeleeAttack1, null);
        InitSkill(ESkillType.CreatureMeleeAttack2, null);
        InitSkill(ESkillType.CreatureMeleeAttack3, null);
        InitSkill(ESkillType.ClawDance3, null);
        // Claw dance stage 1 is bound here; stages 2 and 3 are added as skill states below.
        mClawDanceSkill = InitSkill(ESkillType.ClawDance, Creature.CLAW_DANCE_STATE1) as ClawDanceSkill;
        mClawDanceSkill.ExtraSpeedRatio = 1.0f;

        SetNormalSkill(mMeleeAttack, Assistant.ASSISTANT_MELEE_ATTACK_STATE);

        AddSkillState(Creature.CLAW_DANCE_STATE2);
        AddSkillState(Creature.CLAW_DANCE_STATE3);

        ICharacterSkill shockingHit = InitSkill(ESkillType.ShockingHit, Creature.SHOCKING_HIT_STATE);
        shockingHit.ExtraSpeedRatio = 1.0f;
        // Has no state of its own; OnHitTarget applies it after a shocking hit connects.
        mShockingHitPushSkill = InitSkill(ESkillType.ShockingHitPush, null) as ShockingHitPushSkill;

        // Help-attack slots 0 to 3 hold the four melee states in order.
        mHelpAttackStates[0] = Assistant.ASSISTANT_MELEE_ATTACK_STATE;
        mHelpAttackStates[1] = Assistant.ASSISTANT_MELEE_ATTACK1_STATE;
        mHelpAttackStates[2] = Assistant.ASSISTANT_MELEE_ATTACK2_STATE;
        mHelpAttackStates[3] = Assistant.ASSISTANT_MELEE_ATTACK3_STATE;

        SetRandomSkill();
	}

	public override void InitCollider()
	{
        mLeftCollider = InitWeaponCollider(EWeaponPosition.LEFT);
        mRightCollider = InitWeaponCollider(EWeaponPosition.RIGHT);
	}

    public override void DoAttack(ESkillType skillType)
    {
        // Looked up once by type, so skills without a stored field work here too.
        ICharacterSkill skill = GetSkill(skillType);
        if(skillType==ESkillType.CreatureMeleeAttack)
        {
            DoAttack(skill, mRightCollider);
        }
        else if(skillType==ESkillType.CreatureMeleeAttack1)
        {
            // Melee 1 and 2 use the left hand; melee 0, melee 3 and the shocking hit use the
            // right.
            DoAttack(skill, mLeftCollider);
        }
        else if(skillType==ESkillType.CreatureMeleeAttack2)
        {
            DoAttack(skill, mLeftCollider);
        }
        else if(skillType==ESkillType.CreatureMeleeAttack3)
        {
            DoAttack(skill, mRightCollider);
        }
        else if (skillType == ESkillType.ClawDance3)
        {
            // The dance finishers check the right collider and then the left, once each.
            DoAttack(skill, mRightCollider);
            DoAttack(skill, mLeftCollider);
        }
        else if(skillType==ESkillType.WildDance3)
        {
            DoAttack(skill, mRightCollider);
            DoAttack(skill, mLeftCollider);
        }
        else if (skillType == ESkillType.ShockingHit)
        {
            DoAttack(skill, mRightCollider);
        }
    }

    public override bool HandleMessage(EConditionMessage message)
    {
        if (base.HandleMessage(message))
        {
            return true;
        }
        else if (message == EConditionMessage.EDoLeftCheck)
        {
            HitNum = 0;
            DoAttack(mChainSkill, mLeftCollider);
        }
        else if (message == EConditionMessage.EDoRightCheck)
        {
            HitNum = 0;
            DoAttack(mChainSkill, mRightCollider);
        }

        return false;
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        if (skillType == ESkillType.CreatureMeleeAttack ||
            skillType == ESkillType.CreatureMeleeAttack1 ||
            skillType == ESkillType.CreatureMeleeAttack2 ||
            skillType == ESkillType.CreatureMeleeAttack3)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
        else if (skillType == ESkillType.ClawDance ||
            skillType == ESkillType.ClawDance3 ||
            skillType == ESkillType.WildDance ||
            skillType == ESkillType.WildDance3)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
        else if (skillType == ESkillType.ShockingHit)
        {
            // Bosses and the player are never pushed; all other targets are.
            if (!target.IsBoss() && target.GameUnitType != EGameUnitType.PLAYER)
            {
                mShockingHitPushSkill.Apply(target);
            }
        }
    }

    /// <summary>
    /// Each melee hook spawns its own effect at this unit, facing forward; the fourth passes false
    /// where the others pass true.
    /// </summary>
    public override void OnMeleeAttack()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_attack1", GetTransform(), Vector3.zero, GetTransform().forward, -1f, true, false);
    }

    public override void OnMeleeAttack1()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_attack2", GetTransform(), Vector3.zero, GetTransform().forward, -1f, true, false);
    }

    public override void OnMeleeAttack2()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_attack3", GetTransform(), Vector3.zero, GetTransform().forward, -1f, true, false);
    }

    public override void OnMeleeAttack3()
    {
        VFXManager.GetInstance().CreateObject("ZB_effect/vfx_zealot_attack4", GetTransform(), Vector3.zero, GetTransform().forward, -1f, false, false);
    }
}
