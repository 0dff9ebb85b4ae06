/*
 * Plays the death animation and settles what happens to the body. In multiplayer the creature lies
 * dead for a while. In single player an enemy scores achievements and a kill, then either rises as
 * a summoned zombie or is deactivated, and other units are simply deactivated. Buffs are ended on
 * entry in every case.
 */
using UnityEngine;

public class CreatureDeadState : CreatureState
{
    public CreatureDeadState()
        :base()
    {

    }
    public override void Start(Creature creature)
    {
        creature.PlayAnim((int)ECreatureAnim.DEAD);

        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            creature.OnPreDeadLying();
        }
        else if (creature.GameUnitType == EGameUnitType.ENEMY)
        {
            // Only these four enemy types score an extra achievement, but every single-player
            // enemy death counts as a kill.
            switch (creature.CreatureType)
            {
                case ECreatureType.STONE_GIANT:
                    Achievement.GetInstance().AddAchievementScore(EAchievermentType.STONE_BREAK, true);
                    break;
                case ECreatureType.AIR_ELEMENTAL:
                    Achievement.GetInstance().AddAchievementScore(EAchievermentType.FLOODING_RAY, true);
                    break;
                case ECreatureType.DRAGON:
                    Achievement.GetInstance().AddAchievementScore(EAchievermentType.WARRIOR, true);
                    break;
                case ECreatureType.ARCHMAGE:
                    Achievement.GetInstance().AddAchievementScore(EAchievermentType.GREAT_CONQUEROR, true);
                    break;
            }
            Achievement.GetInstance().AddKilledEnemyNum();
        }

        creature.mBuffController.End();
    }
    public override void Update(Creature creature)
    {
        if (creature.CurrentAnimTime > 0.9)
        {
            if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
            {
                creature.DeadLying(3f);
            }
			else if (creature.GameUnitType == EGameUnitType.ENEMY)
			{
                // When the loot manager accepts the body as a zombie, the creature goes into the
                // infected state instead of being deactivated.
                if (LootManager.GetInstance().SummomZombie(creature))
                {
                    creature.StartBeInfected();
                }
                else
                {
				    creature.Deactivate();
                }
			}
            else
            {
                creature.Deactivate();
            }
        }
    }
}
