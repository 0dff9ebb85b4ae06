using UnityEngine;

/// <summary>
/// COUNT is 6 and sizes the set of enemy kinds that can be created.
/// </summary>
public enum EnemyLeveSet
{
	EnemySOLDIER,//创建步
	EnemySLAYER,//创建格斗
	EnemyARCHER,//创建射击
	EnemyRIFLEMAN,//创建枪兵
	EnemyFIREMAGE,//创建法师
	EnemyPRIEST,//创建牧师
	COUNT
}
