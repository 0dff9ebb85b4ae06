/*
 * Cyclone skill state. Start primes the skill's timer and counters. Update keeps turning toward
 * the target and fires up to BatchNum batches, one every Interval, each a ring of CycloneNum
 * bullets. The ring offset is toggled after every batch.
 */
using UnityEngine;

public class CycloneAttackState : CreatureState
{
    public CycloneAttackState()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.POWER);
        creature.ResetAttack(ESkillType.Cyclone);
        ArchmageCycloneSkill cyclone = creature.GetSkill(ESkillType.Cyclone) as ArchmageCycloneSkill;

        // Backdating StartTime by one Interval lets the first batch fire as soon as time moves
        // past Start, instead of after a full wait.
        cyclone.StartTime = Time.time - cyclone.Interval;
        cyclone.CurrentBatch = 0;
        cyclone.CurrentOffsetAngle = 0;
    }

    public override void Update(Creature creature)
    {
        ArchmageCycloneSkill cyclone = creature.GetSkill(ESkillType.Cyclone) as ArchmageCycloneSkill;

        GameUnit target = creature.Target;
        if (target != null)
        {
            creature.TurnTo(target.GetPosition(), cyclone.AutoTargetSpeed, 1f);
        }

        if (Time.time - cyclone.StartTime > cyclone.Interval && cyclone.CurrentBatch < cyclone.BatchNum)
        {
            cyclone.StartTime = Time.time;

            cyclone.CurrentBatch++;

            // Bullets are spread evenly: with CycloneNum 8 the step is 45 degrees, giving angles
            // 0, 45, up to 315, plus the current offset.
            float oneAngle = 360.0f / cyclone.CycloneNum;
            for (int i = 0; i < cyclone.CycloneNum; i++)
            {
                GameScene.GetInstance().AddBullet(cyclone.BulletInfo, creature, cyclone, oneAngle * i + cyclone.CurrentOffsetAngle);
            }

            // The check uses the count after it was increased. With BatchNum 3, batch 1 plays the
            // sound for one Interval, and batches 2 and 3 play it for the bullet lifetime.
            if (cyclone.CurrentBatch < cyclone.BatchNum - 1)
            {
                creature.PlaySoundLoop(ESoundName.sound_cyclone, cyclone.Interval);
            }
            else
            {
                creature.PlaySoundLoop(ESoundName.sound_cyclone, cyclone.BulletInfo.BulletLife);
            }

            // The offset goes 0, OffsetAngle, 0 and so on; with an OffsetAngle of 0 or less, every
            // batch after the first uses OffsetAngle.
            if (cyclone.CurrentOffsetAngle > 0)
            {
                cyclone.CurrentOffsetAngle = 0;
            }
            else
            {
                cyclone.CurrentOffsetAngle = cyclone.OffsetAngle;
            }
        }
    }
}
