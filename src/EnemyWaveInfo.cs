/*
 * Holds one wave entry: creature type, spawn count, delay and point name, all set in one call by
 * SetInfo.
 */
using UnityEngine;

public class EnemyWaveInfo
{
	public ECreatureType m_CreatureType;
	public byte m_EnemyToSpawn = 1;
	public float m_Delay = -1f;
	public string m_PointName;

	public EnemyWaveInfo()
	{
	}

	public void SetInfo(ECreatureType CreatureType, byte EnemyToSpawn, float Delay, string PointName)
	{
		this.m_CreatureType = CreatureType;
		this.m_EnemyToSpawn = EnemyToSpawn;
		this.m_Delay = Delay;
		this.m_PointName = PointName;
	}
}
