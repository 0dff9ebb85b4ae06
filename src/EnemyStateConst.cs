/// <summary>
/// Constant index of enemy state.
/// 敌人状态常量.
/// </summary>
public enum EnemyStateConst
{
	NO_STATE, //空状态

	//通用状态
	IDLE,	//待机
	/// <summary>
	/// ATTACK through AWAKE are the general states shared by all enemy kinds.
	/// </summary>
	ATTACK,
	GO_BACK,
	CATCHING,
	PATROL,
	AWAKE,

	//步兵状态
	HUMAN_RUN_TO_COVER,	//跑向掩体
	HUMAN_MOVE,			//移动	
	HUMAN_STAND_FIRE,
	HUMAN_CIRCUITOUS_MOVE, //迂回
	HUMAN_RELOAD,
	HUMAN_CROUCH,	//蹲入掩体
	HUMAN_STANDUP,		//站起并离开掩体
	HUMAN_MOVE_COVER_EXPOSE,//移动过掩体，露头
	HUMAN_MOVE_COVER_HIDE,	//移动过掩体,缩回
	HUMAN_FULL_COVER_FIRE,//全掩体力站起射击
	HUMAN_FULL_COVER_STANDUP,//全掩体站起并离开掩体
	HUMAN_FIRE_COVER_EXPOSE_START,//跑到掩体边站起射击开始
	HUMAN_LEAN_CROUCH_FIRE,//边掩体蹲姿射击
	HUMAN_LEAN_CROUCH,//边掩体蹲姿用于停顿

	//步兵战士动画状态
	HATI_JUMP,	//跳起进攻

	//飞龙状态
	OBSIDIAN_SPAWN,			//生成
	OBSIDIAN_PATROL,		//巡逻
	OBSIDIAN_FLY_AROUND,	//飞天（空域）
	OBSIDIAN_DIVE_START,	//开始俯冲
	OBSIDIAN_DIVE_END,		//结束俯冲

	//机甲状态
	GIANT_DODGE_LEFT,		//闪左
	GIANT_DODGE_RIGHT,		//闪右
	GIANT_FIST_ATTACK,		//拳打
	GIANT_GROUND_ATTACK,		//砸地
	GIANT_RUN_ATTACK,		//冲撞

	//工兵状态
	GHOST_DODGE_LEFT,		//闪左
	GHOST_DODGE_RIGHT,		//闪右
	GHOST_DOUBLE_ATTACK,		//连续攻击
	GHOST_JUMP_ATTACK,		//跳跃攻击
	GHOST_STICK_ATTACK,		//水平攻击

	//食腐者状态
	SPIT_MELEE_ATTACK,		//近战
	SPIT_SPIT01,			//吐
	SPIT_SPIT02,			//吐
	SPIT_SPIT03,			//吐

	//Worm状态
	WORM_DRILL_OUT_TAUNT,	//穿插出来
	WORM_DRILL_OUT01,			//大范围伤害
	WORM_DRILL_OUT02,		//小范围伤害
	WORM_DRILL_OUT03,		//直线伤害
	WORM_ATTACK_01,			//武士一阶段 砸地板 
	WORM_ATTACK_02,			//武士二阶段 扫
	WORM_ATTACK_03,			//武士三阶段 大范围AOE
	WORM_DRILL_IN,			//穿插回去

	//Monk状态
	MONK_ATTACK_01,			//手指快速集中攻击
	MONK_ATTACK_02,			//甩胳膊 攻击多次
	MONK_ATTACK_03,			//冲击波攻击
	MONK_ATTACK_02CON,		//关键帧2的连续攻击
	MONK_DENFENSE01,		//防御状态
	MONK_DENFENSE03,		//反射状态
	MONK_RUSH_ATTACK,		//快速冲刺攻击

	//海蜗牛
	SHELL_SINGLE_ATTACK,	//单抓
	SHELL_DOUBLE_ATTACK,	//左右抓
	SHELL_SPIN_START,		//旋转地板
	SHELL_MISSILE_START,	//火箭发射
	SHELL_SCREW_IN,			//回缩
	SHELL_TAUNT,			//嘲讽玩家

	//杂兵Boss
	MERCENARY_BOSS_AIR_UP,	//飞上去
	MERCENARY_BOSS_AIR_ATTACK,	//空中攻击
	MERCENARY_BOSS_AIR_DOWN,	//下降
	MERCENARY_BOSS_START_ATTCK,	//开始攻击
	MERCENARY_BOSS_DASH_READY,	//冲刺
	MERCENARY_BOSS_IDLE_FIRE,	//站立射击
	MERCENARY_BOSS_ROCKET_READY,	//火箭炮攻击
};
