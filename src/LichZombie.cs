/*
 * Sets up a dark-magic assistant whose hits restore health. OnHitTarget heals only on the local
 * instance, and each amount is AttackPower times a ratio. DeathImpact heals every unit in the
 * player list, and FrozenDamage heals the lich by DevilCurse's ratio. The four range variants heal
 * the lich by their own ratio. The hit sound and effect play on every instance for any skill type.
 */
using UnityEngine;
using System.Collections.Generic;

public class LichZombie : Assistant
{
    DeathImpactSkill mDeathImpactSkill = null;
    DevilCurseSkill mDevilCurseSkill = null;
    /// <summary>
    /// These are instantiated here and passed into InitSkill in Init. So the fields hold the
    /// instances given to InitSkill rather than a cast of its return value.
    /// </summary>
    LichNormalAttackSkill mNormalRangeAttack = new LichNormalAttackSkill();
    LichNormalAttackSkill mNormalRangeAttack1 = new LichNormalAttackSkill();
    LichNormalAttackSkill mNormalRangeAttack2 = new LichNormalAttackSkill();
    LichNormalAttackSkill mNormalRangeAttack3 = new LichNormalAttackSkill();

    public LichZombie()
        : base()
    {
        mCreatureType = ECreatureType.LICH_ZOMBIE;
        mAnimNames = new string[(int)EAnimNames.Count] {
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
            "Base.Power",
            "Base.DevilCurse",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
        };
    }

    public override void Init()
    {
        base.Init();

        InitSkill(ESkillType.CreatureRangeAttack, mNormalRangeAttack);
        InitSkill(ESkillType.CreatureRangeAttack1, mNormalRangeAttack1);
        InitSkill(ESkillType.CreatureRangeAttack2, mNormalRangeAttack2);
        InitSkill(ESkillType.CreatureRangeAttack3, mNormalRangeAttack3);
        // Sounds are set after InitSkill, on the same objects that were passed in.
        mNormalRangeAttack.Sound = ESoundName.sound_darkmagic;
        mNormalRangeAttack1.Sound = ESoundName.sound_darkmagic;
        mNormalRangeAttack2.Sound = ESoundName.sound_darkmagic;
        mNormalRangeAttack3.Sound = ESoundName.sound_darkmagic;
        mDeathImpactSkill = InitSkill(ESkillType.DeathImpact, DEATH_IMPACT_STATE) as DeathImpactSkill;
        mDevilCurseSkill = InitSkill(ESkillType.DevilCurse, DEVIL_CURSE_STATE) as DevilCurseSkill;

        SetNormalSkill(mNormalRangeAttack, ASSISTANT_RANGE_ATTACK1);
        mHelpAttackStates[0] = ASSISTANT_RANGE_ATTACK1;
        mHelpAttackStates[1] = ASSISTANT_RANGE_ATTACK2;
        mHelpAttackStates[2] = ASSISTANT_RANGE_ATTACK3;
        mHelpAttackStates[3] = ASSISTANT_RANGE_ATTACK4;
        
        SetRandomSkill();
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
		if (IsLocal())
		{
	        if (skillType == ESkillType.DeathImpact)
	        {
	            // For example, with AttackPower 200 and HealRatio 0.1, each player receives 20.
	            DeathImpactSkill mSkill = GetSkill(skillType) as DeathImpactSkill;
	            float healRatio = mSkill.HealRatio;
	            // The list is not filtered here, so every unit it returns is healed.
	            List<GameUnit> AlivePlayers = GameWorld.GetInstance().GetPlayerList();
	            foreach (GameUnit au in AlivePlayers)
	            {
	                au.OnHeal(this, AttackPower * healRatio, null);
	            }
	        }
	        else if (skillType == ESkillType.FrozenDamage)
	        {
	            // The heal ratio for FrozenDamage hits is read from the DevilCurse skill, not from
	            // a skill of its own.
	            float healRatio = mDevilCurseSkill.HealRatio;
	            OnHeal(this, AttackPower * healRatio, null);
	        }
	        else if (skillType == ESkillType.CreatureRangeAttack ||
	            skillType == ESkillType.CreatureRangeAttack1 ||
	            skillType == ESkillType.CreatureRangeAttack2 ||
	            skillType == ESkillType.CreatureRangeAttack3)
	        {
	            LichNormalAttackSkill mSkill = GetSkill(skillType) as LichNormalAttackSkill;
	            float healRatio = mSkill.HealRatio;
	            OnHeal(this, AttackPower * healRatio, null);
	        }
        }

        // This runs outside the IsLocal check, so every instance plays the feedback for every hit,
        // healing or not.
        target.PlaySound(ESoundName.sound_darkmagic_heal);
        VFXManager.GetInstance().CreateObject("ZB_effect/fx007_mofaqiumingzhong", target.GetTransform(), Vector3.zero, target.GetTransform().forward, 5.0f, false);
    }
}
