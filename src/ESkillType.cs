	 /// <summary>
	 /// Player skills start at 0. The "ID=" in the trailing comments is not the enum value; for
	 /// example, Infect is 2 but is marked ID=100.
	 /// </summary>
	 public enum ESkillType
	{
		PlayerNormalAttack=0,		//普通攻击
		PlayerGunAttack,			//射击武器攻击
        Infect,                     //   module=Common_E; ID=100;  感染
        Command,                     //module=Common_E; ID=101;  命令

        Force,                       //module=Common_E; ID=102;  力量
        Spray,                       //module=Common_E; ID=103;  喷射
        Drive,                       //module=Common_E; ID=104;  驱使
        Morale,                      //module=Common_E; ID=105;  战意
        Inspire,                     //module=Common_E; ID=106;  鼓舞

        Reckless,                    //module=Common_E; ID=107;  不顾一切
        SharpTeeth,                  //module=Common_E; ID=108;  利齿
        CrazyRush,                   // module=Common_E; ID=109;  疯狂冲锋
        BodyOdour,                   //module=Common_E; ID=110;  体味
        Venom,                       //module=Common_E; ID=111;  毒液

        AllAttack,                   //module=Common_E; ID=112;  总攻击
        Horror,                      //module=Common_E; ID=113;  恐惧
        Carrion,                     //module=Common_E; ID=114;  腐尸
        Fart,                        //module=Common_E; ID=115;  放屁
        BloodThirsty,                //module=Common_E; ID=116;  嗜血
        Encourage,                   //module=Common_E; ID=117;  激励
        Berserker,                    //module=Common_E; ID=118;  狂战

        /// <summary>
        /// The three Online_ skills are 21 to 23.
        /// </summary>
        Online_CurvedShot,
        Online_CrazyRush,
        Online_PoisonGas,

        /// <summary>
        /// PlayerSkillNum is 24, the count of player skills. Player skills must stay above it.
        /// </summary>
        PlayerSkillNum,//================NUM

        // combine with creature's normal attack.
		//以下技能是与creatute的普通攻击合并的:
        CreatureMeleeAttack, 		// 近攻击.
        /// <summary>
        /// Melee attack stages 1 to 3 are 26 to 28, right after CreatureMeleeAttack at 25.
        /// </summary>
        CreatureMeleeAttack1, 		// 近攻击阶段1.
        CreatureMeleeAttack2, 		// 近攻击阶段2.
        CreatureMeleeAttack3, 		// 近攻击阶段3.

        CreatureRangeAttack, 		// 远攻击.
        CreatureRangeAttack1, 		// 远攻击阶段1.
        CreatureRangeAttack2, 		// 远攻击阶段2.
        CreatureRangeAttack3, 		// 远攻击阶段3.
		//以下是普通技能:
        CreatureHeal, 				// 治疗术.

        PriestCombo4,				// Priest第四种攻击方式:连续使用三次普通攻击后，可以施法的一种攻击方式

        DemolisherThrowStone,		// 攻城锤-投石

		BossMeleeAttack,		// Boss级近身攻击
		BossRangeAttack,		// Boss级远身攻击

        /// <summary>
        /// CreatureNormalAttackNum is 38. It ends the normal-attack block that starts at 25.
        /// </summary>
        CreatureNormalAttackNum,
		
        /// <summary>
        /// Creature skills run from ShieldBash at 39 to JumpAttack at 85.
        /// </summary>
        ShieldBash, //盾牌猛击
        DeadlyBash, //无情斩击
        WhirlWindBlade, //回旋刀锋
        StormBlade, //暴风刀刃
        SwordBlast, //剑气爆发
        SuperBlast, //剑气爆炸
        BloodySlash, //血色斩击
        BloodyKill, //血色屠戮
        ClawDance, //屠戮之爪
        WildDance, //狂野电锯
        ClawDance3, //屠戮之爪3
        WildDance3, //狂野电锯3

        ShockingHit,//震撼冲击.
        PiercingStrike, //势如破竹
        PiercingPain, //痛不欲生
        PenetratingShot, //穿杨飞羽
        BreakingShot, //破甲神箭
        CurvedArrow, //万蛇穿心
        RainOfArrows, //箭雨
        RapidShoot, //爆炸箭
        RapidCannon, //爆炸炮
        ClusterGrenade, //集束手雷
        ShootingStar, //流星冲击
        MegaStar, //超级流星冲击
        VenomSpray, //毒液腐蚀
        DeadlyVenom, //致命毒液
        FirePillar, //烈焰火柱
        FireShield, //火焰屏障
        IceSpike, //冰封术
        IceSpread, //寒冰散射
        HealingPulse, //治疗波
        HealingShield, //治愈之盾
        DeathImpact, //死亡冲击
        DevilCurse, //巫毒旋风
        RecoverAttack, //恢复术
        RushAttack, //冲撞术
        ThrowStoneAttack, //投石术
        ShakeAttack, //猛击术
        FlameAttack, //火焰术
        CryAttack, //凄惨之声
        LightingRay, //闪电冲击
		Spike,		//石刺
		Cyclone,	//风暴
		ThunderSummon, //雷电召唤
		SpinAttack,	//回转攻击
		ThrowAttack,	//投掷攻击
		JumpAttack,		//跳跃攻击

		/// <summary>
		/// CreatureSkillNum is 86. New creature skills must go above it to stay counted.
		/// </summary>
		CreatureSkillNum,			// Creature技能数量

		
		//队伍技能-从200开始.
		TeamSkillNone = 200,
		TeamFerocitySkill = 201, 	// 凶猛
		TeamUnyieldingSkill, 	// 不屈
		TeamClosefighterSkill, 	// 近战
		TeamIronBonesSkill, 	// 铁骨
		TeamStrongSkill, 	// 强壮
		TeamThornsSkill, 	// 尖刺
		TeamFollowUpSkill, 	// 紧随
		TeamEagleEyesSkill, 	// 鹰眼
		teamObdientSkill, 	// 顺从
		TeamQuickSkill, 	// 迅速
		TeamMadSkill, 	// 狂乱
		TeamEnduringSkill,	// 持久
		TeamSkilledSkill, 	// 熟练
		TeamGoldFinderSkill, 	// 寻金
		TeamHardSkinSkill, 	// 硬皮
		TeamSelfconfidentSkill, 	// 自信
		TeamFocusSkill, 	// 专注
		TeamResistenceSkill, 	// 抵御
		TeamDoubleHitsSkill, 	// 双重打击
		TeamVampirismSkill, 	// 吸血鬼
		TeamRageSkill, 	// 狂怒
		TeamStruggleSkill, 	// 垂死挣扎
		TeamGuardSkill,	// 心有余悸
		TeamMasterSkill, 	// 武器大师
		/// <summary>
		/// Effect skills continue the 200 block. FireBurn is 225 and BlackHole is 233.
		/// </summary>
		FireBurn,	//燃烧
		FireShieldBuff,	//	FireShieldBuff
		Poison,
		IceSpreadFragment,	//寒冰碎片
		CannonFragment,	//炮弹碎片
		ShockingHitPush,	//冲击波
		FrozenDamage,	//冰冻伤害
		ReflectDamage,	//反射伤害
		BlackHole,//	module=Common_E; ID=127;  黑洞
		CF_NormalAttack,//CAPTURE_THE_FLAG模式玩家普通攻击


		/// <summary>
		/// COUNT is 235, one past CF_NormalAttack at 234.
		/// </summary>
		COUNT,//================================NUMBER
    }
