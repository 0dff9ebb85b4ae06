/*
 * Spawn point that spawns at the assigned spawnPoint object's transform, falling back to the base
 * spawn point when none is set.
 */
using UnityEngine;

public class EnemySpawnPoint : EnemySpawnScript
{
    // 出生点
    public GameObject spawnPoint;

    public string m_PointName;

    protected override Transform GetSpawnPoint()
    {
        if (null != spawnPoint)
        {
            return spawnPoint.transform;
        }
        else
        {
            return base.GetSpawnPoint();
        }
    }
	
}
