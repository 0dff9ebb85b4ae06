using UnityEngine;

/// <summary>
/// Tutorial step indices run from 0. The trailing "//01" style numbers are not the values; for
/// example, EAttackAssistant is 4.
/// </summary>
public enum ETutorialIndex_v37
{
	//选关
	EChooseLevel,//01
	//点击出战
	EClickStartButton,//02
	//开始游戏，点击
	EMoveLeftPad,//03
	//开始战斗
	//攻击
	EAttack,
    //根据反馈
	EAttackAssistant,//04
	//做技能
	ESkill,//05
	//点击助手
	ESkillAssistant,//06
	//普通攻击尸体，减少进攻成功几率，收集一定人数的僵尸
	EDecreaseHP,
	//使用小瓶，使用宝物之后，才可以发现并点击铜钱
	EUseBottle,
	//显示能量条，战场回复提升，删除血瓶内容。
	EEnergyBar,
	//僵尸僵尸僵尸软件用法
	EEnergyBar2,
	/// <summary>
	/// Values continue implicitly, so inserting a step shifts every later index.
	/// </summary>
	EZombie,
	//点击致盲的僵尸
	EGetZombie,
	//使用4个技能中的普通攻击技能,同时消灭怪物,会打开技能树
	ESkillTree,
	//点击救援
	ELearnInitiativeSkill,
	//学技能，根据已收集的僵尸和能量来进行教学。
	ETeamMenu,
	//点击建制
	ETeamMenu2,
	//点击强化
	EBuildUpMenu,
	//强化随机指引
	ECharacterUpgrade1,
	//点赋予(强化)
	ECharacterUpgrade2,
	//点击确认(强化)
	ECharacterUpgrade3,
	//获得一个被动技能，点击遣散(强化)
	ECharacterUpgrade4,
	//点击炼金僵尸
	ECharacterUpgrade5,
	//点击确定(遣散->强化)
	ESellAssistants,
	//点击装备
	EChangeEquip1,
	//滑动ui列表，选择锁定武器，点击确定按键
	EChooseWeapon,
	//点击锻造武器，点强化
	EChangeEquip2,
	//强化武器，开启战场,点击传奇武器
	EWeaponUpgrade1,
	//充值点钻石，量不够点击首充按键
	EWeaponUpgrade2,
	//点击回收
	EDecomposeWeapon,
	//回收装备
	//点击商店
	EShopMenu,
	//点击金币购买
	EIAP,
	//点击合成
	EConvertionMenu,
	//滑动列表，锁定角色，点击确定
	EConvertionMenu2,
	//合成，点击征召
	ESummonMenu,
	//征召，点击金币征召	
	ESummonMenu2,
	//征召，
	EArena,
	//从结算界面返回主界面
	//点击竞技场按件
	EElite,
	//精英关卡指引
	EGetZombieInResult,//图标并做操作.
	//从结算界面返回主界面
	//点击“包围圆”的两个僵尸	
	ENoElite,
	//精英关卡指引
	
	ECOUNT,
}
