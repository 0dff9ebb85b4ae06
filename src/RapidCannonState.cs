/*
 * Fires a repeating cannon attack. An enemy steers a HUD mark toward the target and aims each shot
 * at the mark's world position, while an assistant aims straight at the target. On each skill
 * trigger an explosion effect spawns at the aim point, the local copy damages every potential
 * enemy within ExplosionRadius of it, and a second effect plays beside the creature. End returns
 * an enemy's mark to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class RapidCannonState : CreatureSkillAttackState
{
    public RapidCannonState()
    {
        IsAttackState = true;
        SyncLookPosition = true;
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.RapidCannon);

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            creature.PlaySound(ESoundName.sound_zombie_shout); //  狙击手的声音效果
        }
        else
        {
            creature.PlaySound(ESoundName.sound_human_shout); //  狙击手的声音效果
        }

        // The mark is made here only when an enemy starts with a target; Update makes it later if
        // a target appears.
        if (creature.GameUnitType == EGameUnitType.ENEMY && creature.Target != null)
        {
            var skill = creature.GetSkill(ESkillType.RapidCannon) as RapidCannonSkill;
            skill.Start(creature);
        }
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;

        LookAtTarget(creature, -1);

        var skill = creature.GetSkill(ESkillType.RapidCannon) as RapidCannonSkill;

        if (creature.GameUnitType == EGameUnitType.ENEMY && target != null) //    实际的坐标
        {
            if (skill.Mark == null)
            {
                skill.Start(creature);
            }

            // The mark moves toward a point 2 units above the target at MarkMoveSpeed per second:
            // at speed 4 and a 0.05 s frame it moves at most 0.2 units, so it trails a fast
            // target.
            skill.MarkPosition = Vector3.MoveTowards(skill.MarkPosition,
                                                     target.GetPosition() + new Vector3(0, 2, 0),
                                                     Time.deltaTime*skill.MarkMoveSpeed);

            // Subtracting the half sizes moves the origin to the screen centre, and Ratio scales
            // the result into the mark's local HUD space.
            Vector3 pos = TopviewCamera.GetInstance().GetScreenPos(skill.MarkPosition);
            pos.x -= HUDManager.HalfWidth;
            pos.y -= HUDManager.HalfHeight;
            pos *= HUDManager.Ratio;
            skill.Mark.transform.localPosition = pos;
        }

        if (creature.IsSkillTriggered(ESkillType.RapidCannon))
        {
            if (target != null)
            {
                Vector3 vct = Vector3.zero;
                if (creature.GameUnitType == EGameUnitType.ENEMY)
                {
                    vct = skill.MarkPosition;
                }
                else if (creature.GameUnitType == EGameUnitType.ASSISTANT)
                {
                    vct = target.GetPosition();
                }

                VFXManager.GetInstance().CreateObject("ZB_effect/fx005_baozhadan",
                                                      vct, 1);

                if (creature.IsLocal())
                {
                    List<GameUnit> enemies = creature.GetPotentialEnemiesByDistance(vct, skill.ExplosionRadius);

                    foreach (var enemy in enemies)
                    {
                        DamageProperty damage = creature.MakeDamageToEnemy(enemy, skill);
                        enemy.OnGeneralHit(creature, damage);
                    }
                }
            }

            // TransformDirection turns the local offset into the world frame before it is passed
            // as the effect's offset.
            Vector3 bulletPosition = creature.GetTransform().TransformDirection(new Vector3(1, 3.5f, 2));

            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_rifleman_fire",
                                                  creature.GetTransform(),
                                                  bulletPosition,
                                                  creature.GetTransform().forward, 0.5f, false, true);
        }

        if (creature.CurrentAnimTime > 0.9) //    正常完成连击的情况，0.9S是随意选的，因为最后一个攻击上面没有添加最大攻击范围
        {
            // Checked only near the end of each loop: with AnimationLoopTimes 3, the state
            // finishes at the first such check where CurrentTotalAnimTime exceeds 3.
            if (creature.CurrentTotalAnimTime > skill.AnimationLoopTimes)
            {
                creature.OnSkillStateFinish(this);
            }
            //每个动作结束重新根据距离找目标，如果范围内没有目标，就重新找最近的目标
            //但是下个动作之前只攻击原来的目标
            else if (target == null && creature.IsLocal())
            {
                // Between loops the local copy looks up a new target and, if it is in skill range,
                // changes the act state from SKILL_ATTACK_POSITION to SKILL_ATTACK.
                target = creature.GetTarget(true);
                //加范围判定
                if (target != null && skill.IsInRange(target))
                {
                    if (creature.GetActState() == EActState.SKILL_ATTACK_POSITION)
                    {
                        creature.SetActState(EActState.SKILL_ATTACK);
                    }
                }
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        if (creature.GameUnitType == EGameUnitType.ENEMY)
        {
            var skill = creature.GetSkill(ESkillType.RapidCannon) as RapidCannonSkill;
            // Only enemies own a mark, and clearing the reference lets the next Start or Update
            // make a new one.
            ObjectPool.sGetInstance().HUDDeallocate(skill.Mark);
            skill.Mark = null;
        }
    }
}
