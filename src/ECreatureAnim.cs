/// <summary>
/// Creature animation identifiers in which many names share one integer; values 0–23 are reused by
/// skill- and creature-specific names, so several names map to the same underlying number.
/// </summary>
public enum ECreatureAnim
{
        IDLE            = 0,
        MOVE            = 1,
        ATTACK          = 2,
        BEHIT           = 3,
        STUN            = 4,
        FLOATING        = 5,
        DEAD            = 6,
        ATTACK1         = 7,
        ATTACK2         = 8,
        ATTACK3         = 9,
        POWER           = 10,
        POWER2          = 11,
        /// <summary>
        /// SHIELD_BASH through RAPID_SHOOT all equal POWER (10), so a comparison against any of
        /// them also matches the others, ToString on 10 may return any of these names, and a switch
        /// cannot list two of them as separate cases.
        /// </summary>
        SHIELD_BASH     = 10,//盾牌猛击
        SWORD_BLAST     = 10,//剑气爆发
        FIRE_PILLAR     = 10,//烈焰火柱
        PIERCING        = 10,//穿刺洪流
        SPRAY           = 10,//腐蚀喷射
        DEATH_IMPACT    = 10,//死亡冲击
        SPIN_ATTACK     = 10,//巫毒旋风
        ICE_SPIKE       = 10,//冰封术
        SHOOTING_STAR   = 10,//流星冲击
        RAPID_SHOOT     = 10,//爆炸冲击
        DEADLY_VENOM    = 11,//致命毒液

        /// <summary>
        /// DODGE, RANGE_ATTACK, THROW_ATTACK1, CRY_ATTACK and SPIKE1 all share 18.
        /// </summary>
        DODGE           = 18,
        RANGE_ATTACK    = 18,
        HEAL            = 15,
        LYING           = 12,
        GETUP           = 13,
        GETDOWN         = 14,
        BEFORE_STUN     = 15,
        AFTER_STUN      = 16,
        RECOVER         = 17,
        THROW_ATTACK1   = 18,
        THROW_ATTACK2   = 19,
        THROW_ATTACK3   = 20,
        RUSH_ATTACK1    = 21,
        RUSH_ATTACK2    = 22,
        RUSH_ATTACK3    = 23,	
		
        WHIRLWIND_BLADE1= 15,   //回旋刀锋
        WHIRLWIND_BLADE2= 16,
        WHIRLWIND_BLADE3= 17,
        THUNDER_SUMMON1 = 7,    //落雷召唤  
        THUNDER_SUMMON2 = 8,
        THUNDER_SUMMON3 = 9,
        RANGE_PREPARE   = 19,   //远程攻击的准备动作
	    FLAME        = 7,//烈焰火柱
		RISE  =	8,
		LAND  =	9,
		FLY_IDLE      = 10,
		FLY_MOVE      = 11,
		FLY_ATTACK    = 12,
		FLY_BEHIT     = 13,
		ENTER         = 14,
		CRY_ATTACK  = 18,
		LIGHTING_RAY1 = 7,
		LIGHTING_RAY2 = 8,
		LIGHTING_RAY3 = 9,
		BLACK_HOLE    = 11,
		TELEPORT      = 11,
		SPIKE1         = 18,
		SPIKE2         = 19,
		SPIKE3         = 20,
		CLAW_DANCE1    = 15,
		CLAW_DANCE2	 = 16,
		CLAW_DANCE3	 = 17,
		JUMP_ATTACK  =	11,
		/// <summary>
		/// Takes the value after JUMP_ATTACK = 11, so ANIM_NUM is 12.
		/// </summary>
		ANIM_NUM,
}
