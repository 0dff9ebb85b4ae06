/*
 * Start spawns an effect at the creature's position, and Update calls DoAttack every frame. At
 * 0.58 of the animation it spawns a second effect 0.2 units above the creature's position. Near
 * the end of the animation it goes straight to idle rather than through OnSkillStateFinish.
 */
using UnityEngine;

public class ShakeAttackState : CreatureState
{
    public ShakeAttackState()
    {
        IsAttackState = true;
    }

    public override void Start(Creature creature)
    {
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.ShakeAttack);

        VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001",creature.GetPosition(), 3, true, false, 3.0f);
    }

    public override void Update(Creature creature)
    {
        creature.DoAttack(ESkillType.ShakeAttack);

        if (creature.IsAnimTriggered(0.58f))
        {
            VFXManager.GetInstance().CreateObject("ZB_effect/vfx_stoneman_shake",
                                                  creature.GetPosition() + new Vector3(0, 0.2f, 0), -1);
        }

        if (!creature.IsNewState && creature.CurrentAnimTime > 0.9)
        {
            creature.StartIdle();
        }
    }
}
