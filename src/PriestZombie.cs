/*
 * Sets up a healer assistant whose normal skill is a heal aimed at the most injured player. It
 * also has a melee combo and two support skills. GetTarget refreshes the target only when forced
 * or when mChooseTargetPlayerTimer reports ready; otherwise it returns the cached one. DoAttack
 * drives the right-hand weapon collider for the three melee steps, and the OnMeleeAttack hooks
 * spawn one effect per combo step. Idle always uses the priest-specific idle state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PriestZombie : Assistant
{
    NormalAttackSkill mHealSkill = null;
    HealingPulseSkill mHealingPulseSkill = null;
    HealingShieldSkill mHealingShieldSkill = null;
    NormalAttackSkill mMeleeAttack1 = null;
    NormalAttackSkill mMeleeAttack2 = null;
    NormalAttackSkill mMeleeAttack3 = null;
    PriestAttack4Skill mAttack4 = null;

    /// <summary>
    /// Static, so one state object is shared by every PriestZombie. Init places it in help slot 3.
    /// </summary>
    public static CreatureState PRIEST_COMBO4_STATE = new PriestZombieAttackState4();

    public PriestZombie()
        : base()
    {
        mCreatureType = ECreatureType.PRIEST_ZOMBIE;
        // The table takes its length from its 16 entries. GetHealAttackAnim indexes it with
        // EAnimNames.Heal, so order must match the enum.
        mAnimNames = new string[] {
            "Base.Idle",
            "Base.Run",
            "Base.Attack",
            "Base.BeHit",
            "Base.Stun",
            "Base.Floating",
            "Base.Dead",
            "Base.Attack2",
            "Base.Attack3",
            "Base.Attack4",
            "Base.Power",
            "Base.Power2",
            "Base.Lying",
            "Base.GetUp",
            "Base.GetDown",
            "Base.Heal"
        };
    }

    public override void Init()
    {
        base.Init();

        mMeleeAttack1 = InitSkill(ESkillType.CreatureMeleeAttack) as NormalAttackSkill;
        mMeleeAttack2 = InitSkill(ESkillType.CreatureMeleeAttack1) as NormalAttackSkill;
        mMeleeAttack3 = InitSkill(ESkillType.CreatureMeleeAttack2) as NormalAttackSkill;
        mAttack4 = InitSkill(ESkillType.PriestCombo4) as PriestAttack4Skill;
        mHealSkill = InitSkill(ESkillType.CreatureHeal) as NormalAttackSkill;

        mHealingPulseSkill = InitSkill(ESkillType.HealingPulse, HEALING_PULSE_STATE) as HealingPulseSkill;
        mHealingShieldSkill = InitSkill(ESkillType.HealingShield, HEALING_SHIELD_STATE) as HealingShieldSkill;

        // Enters the priest idle state before the normal skill and help slots are set.
        SetState(PRIEST_IDLE_STATE);
        // The heal, not a melee attack, is the normal skill. The melee skills fill the help-attack
        // slots.
        SetNormalSkill(mHealSkill, HEAL_STATE);
        mHelpAttackStates[0] = ASSISTANT_MELEE_ATTACK_STATE;
        mHelpAttackStates[1] = ASSISTANT_MELEE_ATTACK1_STATE;
        mHelpAttackStates[2] = ASSISTANT_MELEE_ATTACK2_STATE;
        mHelpAttackStates[3] = PRIEST_COMBO4_STATE;

        SetRandomSkill();
    }

    public override void InitCollider()
    {
        mRightCollider = InitWeaponCollider(EWeaponPosition.RIGHT);
    }

    public override GameUnit GetTarget(bool force = false)
    {
        // Between timer ticks, the cached mTarget is returned unchanged.
        if (force || mChooseTargetPlayerTimer.Ready2())
        {
            List<GameUnit> u1s = GameWorld.GetInstance().GetPlayerList();
            if (u1s.Count > 0)
            {
                // Starting at 1.0 with a strict comparison means a player at full health is never
                // picked, and players not in playing state are skipped. For example, players at
                // 0.8, 0.4 (not playing) and 0.6 select the 0.6 player.
                float minHpPercent = 1.0f;
                GameUnit result = null;
                foreach (GameUnit target in u1s)
                {
                    float hp = target.HpPercent;
                    if (hp < minHpPercent && target.InPlayingState())
                    {
                        minHpPercent = hp;
                        result = target;
                    }
                }
                
                if (result != null)
                {
                    mTarget = result;
                }
                else
                {
                    // If nobody qualifies, the target is cleared, leaving the priest nobody to
                    // heal.
                    mTarget = null;
                }
                return mTarget;
            }
            // An empty player list returns null but leaves mTarget as it was. So an unforced call
            // made before the timer is ready can still return that old target.
            return null;
        }
        else
        {
            return mTarget;
        }
    }

    public override void DoAttack(ESkillType skill)
    {
        // Only the three melee types swing a collider here. PriestCombo4, the heal and the support
        // skills do nothing in this method.
        if (skill == ESkillType.CreatureMeleeAttack)
        {
            DoAttack(mMeleeAttack1, mRightCollider);
        }
        else if (skill == ESkillType.CreatureMeleeAttack1)
        {
            DoAttack(mMeleeAttack2, mRightCollider);
        }
        else if (skill == ESkillType.CreatureMeleeAttack2)
        {
            DoAttack(mMeleeAttack3, mRightCollider);
        }
    }

    public override void OnChainStart()
    {
        if (mChainSkill != null)
        {
            // CHAIN is set before the leader's target is checked. It stays set even when the cast
            // is skipped and an error is logged.
            SetActState(EActState.CHAIN);
            if (GetLeader().mChainTarget != null)
            {
                CastSkill();
            }
            else
            {
                Debug.LogError("mChainTarget is none.");
            }
        }
    }

    public override void StartIdle()
    {
        // Replaces the base idle entirely, keeping the priest in its own idle state.
        SetState(PRIEST_IDLE_STATE);
    }

    public override int GetHealAttackAnim()
    {
        return (int)EAnimNames.Heal;
    }

    public override void OnHitTarget(GameUnit target, ESkillType skillType, HitTargetInfo info)
    {
        // The heal skill produces no hit sound.
        if (skillType == ESkillType.CreatureMeleeAttack ||
            skillType == ESkillType.CreatureMeleeAttack1 ||
            skillType == ESkillType.CreatureMeleeAttack2 ||
            skillType == ESkillType.PriestCombo4 ||
            skillType == ESkillType.HealingPulse ||
            skillType == ESkillType.HealingShield)
        {
            target.PlaySound(ESoundName.sound_hit_blunt);
        }
    }

    public override void OnMeleeAttack()
    {
        // Each melee hook spawns its own numbered effect at the priest's transform, facing its
        // forward.
        VFXManager.GetInstance().CreateObject(
            "ZB_effect/vfx_priest_attack1", GetTransform(), Vector3.zero, GetTransform().forward, 3.0f);
    }

    public override void OnMeleeAttack1()
    {
        VFXManager.GetInstance().CreateObject(
            "ZB_effect/vfx_priest_attack2", GetTransform(), Vector3.zero, GetTransform().forward, 3.0f);
    }

    public override void OnMeleeAttack2()
    {
        VFXManager.GetInstance().CreateObject(
            "ZB_effect/vfx_priest_attack3", GetTransform(), Vector3.zero, GetTransform().forward, 3.0f);
    }

    public override void OnMeleeAttack3()
    {
        VFXManager.GetInstance().CreateObject(
            "ZB_effect/vfx_priest_attack4", GetTransform(), Vector3.zero, GetTransform().forward, 3.0f);
    }
}
