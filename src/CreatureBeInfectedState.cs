/*
 * Turns a dead enemy into an ally. On entry it is made unhittable, given the infection effect and
 * sound, and counted for the achievement. Once the infection timer runs out it plays idle and, if
 * it is an Enemy, is handed to the game world as converted.
 */
using UnityEngine;

public class CreatureBeInfectedState: CreatureState
{
    public CreatureBeInfectedState()
        : base()
    {
    }
    public override void Start(Creature creature)
    {
        creature.isCanBeHit = false;
        // The timer is reset here so the timeout checked in Update is measured from entry.
        creature.ResetBeInfectedTimer();
		GameObject infectEffect = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_Infection_001", creature.GetTransform(), Vector3.zero, creature.GetTransform().forward, 5f, true, false, 1f, 1f);
		creature.AddVFXObject(infectEffect);
        creature.PlaySound(ESoundName.sound_infect);
        Achievement.GetInstance().AddInfectEnemyNum();
    }
    public override void Update(Creature creature)
    {
        if (creature.IsBeInfectedTimeOut())
        {
            creature.PlayAnim((int)ECreatureAnim.IDLE);
            Enemy enemy = (creature as Enemy);
            if (enemy != null)
            {
                GameWorld.GetInstance().AddConvertedEnemy(enemy);
            }
        }
    }
}
