/*
 * Runs a rifleman's aimed shot with an on-screen lock mark. Entering with a target takes a mark
 * from the HUD pool, and each update drifts the mark toward the target. When the skill triggers,
 * the animation freezes. After the mark duration the shot resolves against a box at the mark, and
 * End returns the mark to the pool.
 */
using UnityEngine;

public class CreatureRifleAttackState : CreatureState
{
	public CreatureRifleAttackState()
    {
        IsAttackState = true;
    }
    public override void Start(Creature creature)
	{
		creature.PlayAnim(creature.GetRangeAttackAnim());
        creature.ResetAttack(ESkillType.CreatureRangeAttack);

        if (creature.Target != null)
        {
            creature.Mark = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().LockTarget);

            RifleAttackSkill skill = creature.GetSkill(ESkillType.CreatureRangeAttack) as RifleAttackSkill;
            skill.IsMarkActive = true;
            skill.IsStartPause = false;

            creature.Mark.SetActive(true);

            // The mark sits 2 units above the target.
            creature.MarkPosition = creature.Target.GetPosition() + new Vector3(0, 2, 0);
            Vector3 position = TopviewCamera.GetInstance().GetScreenPos(creature.MarkPosition);
            // Converts the camera's screen position into HUD coordinates by shifting it by half
            // width and half height, then scaling by Ratio. For example, x 800 with half width 640
            // and ratio 0.5 gives 80.
            position.x -= HUDManager.HalfWidth;
            position.y -= HUDManager.HalfHeight;
            position *= HUDManager.Ratio;
            creature.Mark.transform.localPosition = position;
        }
    }
	public override void Update(Creature creature)
	{
        GameUnit target = creature.Target;
        if (target != null)
        { 
            RifleAttackSkill skill = creature.GetSkill(ESkillType.CreatureRangeAttack) as RifleAttackSkill;

            if (skill.IsMarkActive)
            {
                // The mark moves at most MarkMoveSpeed * deltaTime per update, for example 0.08
                // units at speed 4 and 0.02 s, so a fast target can outrun it.
                creature.MarkPosition = Vector3.MoveTowards(creature.MarkPosition, target.GetPosition()
                    + new Vector3(0, 2, 0), Time.deltaTime * skill.MarkMoveSpeed);
                Vector3 position = TopviewCamera.GetInstance().GetScreenPos(creature.MarkPosition);

                position.x -= HUDManager.HalfWidth;
                position.y -= HUDManager.HalfHeight;
                position *= HUDManager.Ratio;
                creature.Mark.transform.localPosition = position;

                if (skill.IsStartPause && (Time.time - skill.PauseStartTime > (skill.MarkDuration)))
                {
                    creature.OnRiflemanRangeAttackState();
                    creature.Mark.SetActive(false);

                    skill.IsMarkActive = false;     // end all logics about mark showing
                    skill.IsStartPause = false;
                    creature.SetAnimationSpeed(1);

                    // Bounds takes a size, so each side is CollisionRadius long. The box is
                    // centred 1 unit below the mark, and only a hittable target whose collider
                    // overlaps it takes damage.
                    Bounds bounds = new Bounds(creature.MarkPosition - new Vector3(0, 1, 0), new Vector3(skill.CollisionRadius, skill.CollisionRadius, skill.CollisionRadius));
                    if (bounds.Intersects(target.GetBodyCollider().bounds) && target.isCanBeHit)
                    {
                        DamageProperty damageProperty = creature.MakeDamageToEnemy(target, skill);
                        target.OnGeneralHit(creature, damageProperty);
                    }
                }
            }

            LookAtTarget(creature);

            // This check comes after the mark block, so a pause started here is resolved on a
            // later update.
            if (creature.IsSkillTriggered(ESkillType.CreatureRangeAttack))
            {
                //停住动作
                creature.SetAnimationSpeed(0);
                skill.IsStartPause = true;
                skill.PauseStartTime = Time.time;
            }
        }

        // Losing the target also ends the state.
        if (creature.CurrentAnimTime > 0.9 || target == null)
        {
            creature.StartIdle();
            return;
        }
	}
    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);

        ObjectPool.sGetInstance().HUDDeallocate(creature.Mark);
        creature.Mark = null;
        creature.SetAnimationSpeed(1);
    }
}
