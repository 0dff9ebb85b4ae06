/*
 * Runs the storm blade skill for one animation play. Start spawns the effect at once and resets
 * the attack. Update faces the target, lets assistants auto-target and attacks every frame, then
 * finishes past 90 percent of the animation.
 */
using UnityEngine;

public class StormBladeState : CreatureSkillAttackState
{
    public StormBladeState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A12_skill3); //由于IAPPIcon是使用的A12_skill3的模型资源做的，而VFX也在IAPPIcon需要显示的特效里面，所以这里换掉巨A12_skill3对应的特效
        GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_ZS_Power_001",
                                                  creature.GetTransform(),
                                                  Vector3.zero,
                                                  creature.GetTransform().forward, 2);

        creature.ResetAttack(ESkillType.StormBlade);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = creature.Target;
        LookAtTarget(creature, -1);

        if (creature.GameUnitType == EGameUnitType.ASSISTANT)
        {
            ((Assistant)creature).DoAutoTarget(target,
                                ESkillType.StormBlade, false);
        }

        creature.DoAttack(ESkillType.StormBlade);

        if (creature.CurrentAnimTime > 0.9)
        {
            creature.OnSkillStateFinish(this);
            return;
        }
    }

    public override void End(Creature creature, CreatureState NextState = null)
    {
        base.End(creature, NextState);
        // ClearState runs after the base cleanup on every exit.
        creature.ClearState();
    }
}
