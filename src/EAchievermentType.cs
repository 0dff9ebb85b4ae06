/// <summary>
/// Ids are grouped by tens, so a series can grow inside its block without renumbering others. For
/// example, the blood series uses 30 to 32.
/// </summary>
public enum EAchievermentType
{
	NEW_HAND = 0, 	// 新手成就
	GHOST_KILLER = 1,	 	// 猎鬼者
	
	STONE_BREAK = 10, 	// 穿石不破
	FLOODING_RAY = 11,	 	// 洪流之光
	WARRIOR = 12, 	// 战士
	GREAT_CONQUEROR = 13, 	// 征服者
	
	LARGE_CORPORATION = 20, 	// 大企业
	ELITE_SQUAD = 21, 	// 精英小组
	DISTINCTIVE = 22, 	// 标新立异
	
	FIRST_BLOOD = 30, 	// 初战告捷
	BLOOD_WATER = 31, 	// 血流成河
	BLOOD_HELL = 32, 	// 尸山血海
	
	INFECTION_SPREAD = 40, 	// 感染传播
	PLAGUE_SPREAD = 41, 	// 波及瘟疫
	NONE_LEFT = 42, 	// 全军尽墨
	
	UNDEAD = 50, 	// 不死之兵
	
	ULTIMATE_FORM = 70, 	// 终极形态
	
	EARLY_HIT = 80, 	// 开疆扩土
	RELENTLESS = 81, 	// 战无不胜
	COHERENT = 82, 	// 攻无不克
	
	/// <summary>
	/// REMOULD_ONESELF has no comment of its own and is alone in the 90 block.
	/// </summary>
	REMOULD_ONESELF = 90,
	
	TOP_WEAPON = 100, 	// 武装到牙齿
	
	HIND_SIGHT = 110, 	// 事后葛亮
	PERSEVERANCE = 111, 	// 坚持到底
	LAST_STAND = 112, 	// 背水一战
	
	SUPPLIED_HONOUR = 120, 	// 保家卫国
	EDEN_LAKE = 121, 	// 祛除伊甸湖怨灵
	KING = 122, 	// 终结者
}
