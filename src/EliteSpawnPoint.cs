/*
 * Spawn point that sets the creature type, either fixed or drawn from a list, and then spawns only
 * if the randomElite roll succeeds.
 */
using UnityEngine;

public class EliteSpawnPoint : EnemySpawnScript {

    public ECreatureType m_EliteEnemyType;
    public bool isRandomType;

    //小怪.
    private ECreatureType[] mInUseCreatureList = { ECreatureType.SOLDIER_ENEMY, ECreatureType.SLAYER_ENEMY, ECreatureType.ARCHER_ENEMY, ECreatureType.RIFLEMAN_ENENMY,
        ECreatureType.FIREMAGE_ENEMY,ECreatureType.PRIEST_ENEMY};

    public void Run()
    {
        if (isRandomType)
        {
            m_CreatureType = RandomAEnemy();
        }
        else
        {
            m_CreatureType = m_EliteEnemyType;
        }

        if (randomElite())
        {
            Spawn(true);
        }
    }

    private ECreatureType RandomAEnemy()
    {
        // The int overload of Random.Range excludes its maximum, so the draw covers indices 1 to 5
        // of the six entries.
        return (mInUseCreatureList[Random.Range(1, mInUseCreatureList.Length)]);
    }
}
