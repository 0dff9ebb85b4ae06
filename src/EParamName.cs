/// <summary>
/// Creature and player parameter indexes with implicit sequential values from 0, ending in
/// PARAM_NUM.
/// </summary>
public enum EParamName
{
	DETECT_RANGE,           // 侦察范围
	ATTACK_RANGE,           // 攻击范围
	MELEE_ATTACK_RANGE,         // 近战攻击范围
	FOLLOW_RANGE,           // 追踪范围
	HP,                 // 生命值
	ATTACK,             // 攻击力
	MELEE_ATTACK,            // 近战攻击力
	DEFENSE,            // 防御力
	ATTACK_SPEED,           // 攻击速度
	MELEE_ATTACK_SPEED,          // 近战攻击速度
	IDLE_ROTATE_SPEED,       // 闲时转动速度
	MOVE_SPEED,             // 移动速度
	CRIT,               // 暴击率
	SKILL,              // 技能等级
	
	HP_UPGRADE,         // 生命值成长
	ATTACK_UPGRADE,       // 攻击力成长
	DEFENSE_UPGRADE,       // 防御力成长
	
	HP_UPGRADE_AFTER_10,    // 生命值成长（超过10级）
	ATTACK_UPGRADE_AFTER_10,   // 攻击力成长（超过10级）
	DEFENSE_UPGRADE_AFTER_10,  // 防御力成长（超过10级）
	
	HATRED_SCALE,
	
	HP_IMPROVED_RATIO,
	ATTACK_IMPROVED_RATIO,
	DEFENSE_IMPROVED_RATIO,
	
	HP_IMPROVED_RATIO_INCREASE,
	ATTACK_IMPROVED_RATIO_INCREASE,
	DEFENSE_IMPROVED_RATIO_INCREASE,
	
	ELITE_ATTACK_SPEED,
	ELITE_MOVE_SPEED,
	ELITE_CRIT,
	ELITE_SKILL,

	FRICTION,
	
	STUN,
	HALT,
	IGNORE_DEFENSE,
	REDUCE_DEFENSE,
	POISION,
	SLOW_MOVE,
	FROZEN,
	
	/// <summary>
	/// These four sit at 39–42 in the same order as DETECT_RANGE, ATTACK_RANGE, MELEE_ATTACK_RANGE
	/// and FOLLOW_RANGE at 0–3, so each is its counterpart plus 39.
	/// </summary>
	DETECT_RANGE_SQR,
	ATTACK_RANGE_SQR,
	MELEE_ATTACK_RANGE_SQR,
	FOLLOW_RANGE_SQR,

	// Player only (Player.InitParam).
	ASSIST_FIND_TARGET_RADIUS,
	ASSIST_FIND_TARGET_RADIUS_SQR,
	CRAZE_INFECT_COOLDOWN,
	CRAZE_INFECT_COOLDOWN_SQR,
	CRAZE_INFECT_COST_POINT,
	MAX_TEAM_ENERGY,
	MOVE_SPEED_INCREASE,
	ASSIST_MOVE_SPEED_INCREASE,
	ANIMATION_SPEED_INCREASE,
	ASSIST_ANIMATION_SPEED_INCREASE,
	
	/// <summary>
	/// PARAM_NUM is 53, the count of the members before it; adding a member anywhere above raises
	/// it by one and shifts every later value, so it must stay last to keep counting the others.
	/// </summary>
	PARAM_NUM,
};
