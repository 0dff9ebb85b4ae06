/*
 * Runs a healing pulse that grows from a centre unit and can repeat. The centre is the local
 * player in the CHAIN act state, otherwise the creature's Target. On the local copy the radius
 * grows each frame, enemies inside it are hit when their hit timer allows, and friends inside it
 * are healed. The skill object holds the radius and pulse count, so Start and each repeat reset
 * them.
 */
using System.Collections.Generic;

#region

using UnityEngine;

#endregion

public class HealingPulseState : CreatureSkillAttackState
{
    public HealingPulseState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.HealingPulse);

        var skill = creature.GetSkill(ESkillType.HealingPulse) as HealingPulseSkill;

        // Start itself is the first pulse, so the count begins at 1 and the radius at zero.
        skill.CollisionRadius = 0;
        skill.CurrentTime = 1;

        PlayVfx(creature);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = null;

        if (creature.GetActState() == EActState.CHAIN)
        {
            target = LocalPlayer.GetInstance();
        }
        else
        {
            target = creature.Target;
        }

        var skill = creature.GetSkill(ESkillType.HealingPulse) as HealingPulseSkill;

        if (target != null)
        {
            LookAtTarget(creature, -1);

            if (creature.IsLocal()) //  只有本地玩家搜索
            {
                // Growth is checked before it is added, so the radius can pass PulseMaxRange by
                // one frame's step: at radius 9.9 with a maximum of 10, speed 5 and a 0.05 s
                // frame, it ends at 10.15.
                if (skill.CollisionRadius < skill.PulseMaxRange)
                {
                    skill.CollisionRadius += Time.deltaTime*skill.PulseSpeed;
                }

                List<GameUnit> enemies = target.GetPotentialEnemiesByDistance(skill.CollisionRadius);

                foreach (var enemy in enemies)
                {
                    // The per-enemy hit timer limits how often one enemy is hit while the growing
                    // pulse keeps overlapping it.
                    if (enemy.isCanBeHit && creature.CheckHitTimerReady(enemy))
                    {
                        creature.ResetCheckHitTimer(enemy);

                        DamageProperty damage = creature.MakeDamageToEnemy(enemy, skill);
                        enemy.OnHit(creature, damage);
                    }
                }

                List<GameUnit> friends = target.GetFriendsByDistance(skill.CollisionRadius);

                foreach (var friend in friends)
                {
                    // A friend already in mHealedGameUnitList, or not in a playing state, is
                    // skipped, so each friend is healed at most once while the list holds it.
                    if (!creature.mHealedGameUnitList.Contains(friend) && friend.InPlayingState())
                    {
                        creature.mHealedGameUnitList.Add(friend);

                        // With 100 attack power, HealReinforce 0.5 and a passive rate of 0.2, the
                        // heal is 100 × 0.5 × 1.2 = 60.
                        float healValue = creature.AttackPower*skill.HealReinforce;

                        if (creature.mPassiveSkillManager != null)
                        {
                            healValue *= 1 + creature.mPassiveSkillManager.GetDamageIncreaseRate(ESkillType.HealingPulse);
                        }

                        friend.OnHeal(creature, healValue, null);
                    }
                }
            }
        }

        // While pulses remain past ComboStartTime, the animation, effect, radius and attack
        // restart; with Times 3, three pulses play in all.
        if (creature.CurrentAnimTime > skill.ComboStartTime && target != null && skill.CurrentTime < skill.Times)
        {
            skill.CurrentTime++;
            PlayVfx(creature);
            creature.PlayAnim(ClipIndex.A11_skill2);
            skill.CollisionRadius = 0;
            creature.ResetAttack(ESkillType.HealingPulse);
        }

        if (creature.CurrentAnimTime > 0.9) //    正常完成连击的情况，0.9S是随意选的，因为最后一个攻击上面没有添加最大攻击范围
        {
            if (skill.CurrentTime >= skill.Times || target == null)
            {
                creature.OnSkillStateFinish(this);
            }
        }
    }

    private void PlayVfx(Creature creature)
    {
        GameUnit target = creature.Target;

        if (target != null)
        {
            if (creature.GameUnitType == EGameUnitType.ENEMY)
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Preist_PowerHeal",
                                                      target.GetTransform(),
                                                      new Vector3(0, 2, 0),
                                                      target.GetTransform().forward, 5, true);
            }
            else
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_ZomPreist_PowerHeal",
                                                      target.GetTransform(),
                                                      new Vector3(0, 2, 0),
                                                      target.GetTransform().forward, 5, true);
            }
        }
    }
}
