/*
 * Spike skill state that casts up to BatchNum spike batches. For bosses, a target mark follows the
 * target at MarkMoveSpeed. When the skill timer reaches MarkLastTime, a batch fires and the mark
 * hides. After a further MarkWaitTime, the mark reappears at the target and the timer restarts.
 * Other creatures fire a batch on every Update until the count is reached. End deletes the mark.
 */
using UnityEngine;

public class SpikeAttackState2 : CreatureState
{
    public SpikeAttackState2()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)mAnim);
        if (creature.Target == null) 
        {
            creature.GetTarget(true);
        }

        var spikeSkill = creature.GetSkill(mSkillType) as SpikeSkill;

        // Start restarts the skill timer, zeroes the batch counter and enables the skill, so each
        // cast begins again at batch 0.
        spikeSkill.TimeTrigger.Start();

        spikeSkill.CurrentBatch = 0;

        spikeSkill.Enable = true;

        if (creature.IsBoss())
        {
            creature.TargetPosition = creature.Target.GetPosition();

            creature.Mark = VFXManager.GetInstance().CreateObject
                ("ZB_effect/vfx_Target_01", creature.TargetPosition, 30f, false, true);

            // The mark is sized from the collision radius on x and z; a radius of 24 gives a scale
            // of (3, 1, 3).
            creature.Mark.transform.localScale = new Vector3(spikeSkill.CollisionRadius * 0.125f
                                                             , 1f, spikeSkill.CollisionRadius * 0.125f);

            creature.Mark.transform.position = creature.TargetPosition;
        }
    }

    public override void Update(Creature creature)
    {
        var spikeSkill = creature.GetSkill(mSkillType) as SpikeSkill;

        if (creature.IsBoss())
        {
            // The batch check uses MarkLastTime and the mark check uses MarkLastTime plus
            // MarkWaitTime. The mark check also needs batches left and is the one that restarts
            // the timer, so the mark stays hidden after the last batch.
            if (spikeSkill.TimeTrigger.IsTriggered(spikeSkill.MarkLastTime) 
                                && spikeSkill.CurrentBatch < spikeSkill.BatchNum)
            {
                creature.ResetAttack(mSkillType);
                spikeSkill.Start(creature);

                creature.Mark.SetActive(false);

                spikeSkill.CurrentBatch++;
            }

            if (spikeSkill.TimeTrigger.IsTriggered(spikeSkill.MarkLastTime + spikeSkill.MarkWaitTime) 
                                && spikeSkill.CurrentBatch < spikeSkill.BatchNum)
            {
                creature.Mark.SetActive(true);
                if (creature.Target != null)
                {
                    creature.TargetPosition = creature.Target.GetPosition();
                    creature.Mark.transform.position = creature.TargetPosition;
                    

                }

                spikeSkill.TimeTrigger.Start();
            }

            if (creature.Mark != null && creature.Mark.activeSelf && creature.Target != null)
            {
                // MoveTowards caps each step at deltaTime times MarkMoveSpeed, so at speed 10 and
                // 0.02 s the mark moves at most 0.2 units a frame. TargetPosition follows the
                // mark, not the target.
                creature.TargetPosition = Vector3.MoveTowards(creature.Mark.transform.position,
                                                              creature.Target.GetPosition(),
                                                              Time.deltaTime*spikeSkill.MarkMoveSpeed);
                creature.Mark.transform.position = creature.TargetPosition;
            }
        }
        else
        {
            // With no timer on this path, a batch fires every frame until BatchNum batches are
            // out.
            if (spikeSkill.CurrentBatch < spikeSkill.BatchNum)
            {
                creature.ResetAttack(mSkillType);
                spikeSkill.Start(creature);

                // Start only creates Mark for bosses, so Mark may be null on this path.
                if (creature.Mark != null)
                {
                    creature.Mark.SetActive(false);
                }
                spikeSkill.CurrentBatch++;
            }
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        // The mark is removed on any exit, including in the middle of a cycle.
        VFXManager.GetInstance().DeleteObject(creature.Mark);
    }
}
