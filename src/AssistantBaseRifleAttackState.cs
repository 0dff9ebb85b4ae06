/*
 * Rifle attack state for an assistant that damages the target directly instead of spawning a
 * bullet. It also shows a HUD lock marker 2 units above the target. Start and Update both place
 * the marker, which is taken from the object pool when it is missing. Update applies damage on the
 * skill's trigger frame and chains into the next help-attack state. End returns the marker to the
 * pool and clears the reference.
 */
using UnityEngine;

public class AssistantBaseRifleAttackState : CreatureState
{
    public AssistantBaseRifleAttackState()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)mAnim);
        creature.ResetAttack(mSkillType);

        if (creature.Target != null)
        {
            // The marker appears only for the local assistant, or when the local player is in flag
            // mode.
            if (creature.IsLocal() || LocalPlayer.GetInstance().IsFlagMode())
            {
                creature.Mark = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().AssitantLockTarget);
                creature.Mark.SetActive(true);
                // The screen position is turned into HUD coordinates by moving the origin to the
                // screen centre and then scaling. With HalfWidth 640, HalfHeight 360 and Ratio 1,
                // a screen point (800, 500) becomes (160, 140).
                Vector3 pos = TopviewCamera.GetInstance().GetScreenPos(creature.Target.GetPosition() + new Vector3(0, 2f, 0));
                pos.x -= HUDManager.HalfWidth;
                pos.y -= HUDManager.HalfHeight;
                pos *= HUDManager.Ratio;
                creature.Mark.transform.localPosition = pos;
            }
        }
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        Assistant assistant = (Assistant)creature;
        RangeAttackSkill skill = creature.GetSkill(mSkillType) as RangeAttackSkill;

        LookAtTarget(creature, -1);

        if (target != null)
        {
            if (creature.IsLocal() || LocalPlayer.GetInstance().IsFlagMode())
            {
                Vector3 pos = TopviewCamera.GetInstance().GetScreenPos(target.GetPosition() + new Vector3(0, 2f, 0));
                pos.x -= HUDManager.HalfWidth;
                pos.y -= HUDManager.HalfHeight;
                pos *= HUDManager.Ratio;
                // If the target first appears after Start, Mark is made here.
                if (creature.Mark == null)
                {
                    creature.Mark = ObjectPool.sGetInstance().HUDAllocate(InGameHUD.GetInstance().AssitantLockTarget);
                    creature.Mark.SetActive(true);
                }
                creature.Mark.transform.localPosition = pos;
            }
        }

        // OnRiflemanRangeAttackState runs on every side, but damage is computed and applied only
        // where the assistant is local.
        if (IsInPlayingState(target) && creature.IsSkillTriggered(mSkillType))
        {
            creature.OnRiflemanRangeAttackState();
            if (creature.IsLocal())
            {
                DamageProperty damage = creature.MakeDamageToEnemy(target, skill);
                target.OnGeneralHit(creature, damage);
            }
        }
        
        if (creature.IsLocal())
        {
            // Chaining also requires the target to still be in a playing state when ComboStartTime
            // is reached.
            if (creature.IsAnimTriggered(skill.ComboStartTime) && IsInPlayingState(target))
            {
                CreatureState nextComboState = assistant.GetNextHelpAttackState(this);
                if (null != nextComboState)
                {
                    assistant.SetState(nextComboState);
                }
            }
        }

        UpdateComboEnd(assistant);

    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        // Clearing Mark after returning it keeps a later Update or state from using a marker that
        // is back in the pool.
        ObjectPool.sGetInstance().HUDDeallocate(creature.Mark);
        creature.Mark = null;
    }
}
