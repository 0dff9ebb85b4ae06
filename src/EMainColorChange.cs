using UnityEngine;

/// <summary>
/// NUM is 6 and must stay last to size per-effect colour data.
/// </summary>
public enum EMainColorChange
{
	SLOWMOVE, //减速
	POISON,//中毒
	CHAIN,//连锁
	HIT,//受击
	COVERTING,//转阵营
	AFTER_CONTINUE,//继续游戏后
	
	NUM,
};
