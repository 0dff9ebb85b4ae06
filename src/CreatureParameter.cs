/*
 * Holds the tuning tables for creatures, bosses, loot, equipment and buff drugs in one Unity
 * component, and answers lookups over them. Init has to run first. It registers the component as
 * the instance GetInstance returns, copies several values into static fields of Creature, Enemy,
 * Assistant and MainColorChangeBehaviour, and builds the hour-to-level dictionaries that GetLevel
 * reads. Many lookups index arrays directly by enum value or by level minus one, so the row order
 * saved in the inspector must follow those numbers. GetSkillInfo maps a creature type and a skill
 * type to one entry of that creature's skill object, and logs an error and returns null for any
 * pair it does not cover.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity serializes the public instance fields, so the initializers below only seed a newly added
/// component. Values saved in the scene or prefab replace them before any method of this class
/// runs. The static fields are not serialized and keep the values set in code.
/// </summary>
public class CreatureParameter : MonoBehaviour
{
    /// <summary>
    /// Upper bound of the level clamp in GetKilledExperience and GetExperienceInUpgrade.
    /// m_Experiences needs at least 25 rows, because level 25, and any level above it once clamped
    /// to 25, reads row 24.
    /// </summary>
    public const int MAX_LEVEL = 25;
    public const int MAX_LOYALTY_LEVEL = 100;
    public const int CREATURE_SKILL_REQUIRE_PER_LEVEL = 25;
    /// <summary>
    /// Backing field for GetInstance. It stays null until Init runs. Because it is static, an Init
    /// call on a second component replaces the registered instance for every caller.
    /// </summary>
    static private CreatureParameter ME;
    //玩家input系数
    public float DangerousHpPercent = 0.7f;
    public float ScreenTextInterval = 0.2f;
    public float ScreenHpTextInterval = 1.0f;
    public int NoEliteLevel = 5;
    /// <summary>
    /// Read only by Init, which stores its square in Assistant.TeleportToPlayerDistanceSqr. Editing
    /// this field at run time after Init does not change that static copy.
    /// </summary>
    public float AssistantTeleportToPlayerDistance = 30f;
    /// <summary>
    /// Copied once by Init into Enemy.InvisibleTimeAfterBorn. Later edits to this field are not
    /// seen by Enemy.
    /// </summary>
    public float EnemyInvisibleTimeAfterBorn = 0.4f;

    public float BuffIncreaseRatioAttack = 0.5f;
    public float BuffIncreaseRatioHP = 0.5f;
    
    //多人游戏中主角会站得更近，增加主角相对助手的攻击机会，反而导致只能由主角打，所以在多人游戏中需要特殊处理
    public float MultiPlayerPredictScale = 1.0f;
    public float MultiPlayerSpecialEffectDuration = 1.0f;

    /// <summary>
    /// Being static, Unity neither serializes it nor shows it in the inspector. It holds 1 unless
    /// some code assigns it.
    /// </summary>
    public static float BUFF_INCREASE_RATIO = 1f;

    //动物属性,符文属性
	public CreatureParam[] mCreatureParams;
    
    //等级经验表
    public Experience[] m_Experiences;
    //忠诚度比例
    public LoyaltyImprovement[] m_ImprovementList;
    //杀死boss的奖励表
    public BossRewardAndExperience[] m_BossRewardList;
    //创建经验表
    public CreatureMoney[] m_CreatureMoneyList;
    //僵尸掉落召唤石关卡概率表
    public ZombieDropRate[] m_ZombieSummonStoneDropRateList;
    //野外宝箱掉落表
    public LootRateInChest lootRateInChest;
    //其它掉落详细表
    public LootRate LootRate;

    //战斗飘字
    public FightFloating FightFloating;

	//COMBO参数
	public ComboConfig ComboConfig;
	
	//合体技参数
	public TeamSkillConfig TeamSkillConfig;

    //装备表
    public EqProperty[] EquipmentSet;
    //装备表，这个是为了支持装备表中A1-L4
    public EqAccessoryData[] AccessorySetForBackup;
    //加速药表
    public BuffDrugProperty[] BuffDrugSet;
    //药水父表
    public MedicinalProperty[] MedicinalSet = new MedicinalProperty[4];
    //帽子
    public HatProperty[] HatSet;

    //SoldierEnemySkill
    public SoldierEnemySkill SoldierEnemySkill;

    //SoldierZombieSkillInfo
    public SoldierZombieSkill SoldierZombieSkill;

    //SlayerEnemy
    public SlayerEnemySkill SlayerEnemySkill;

    //SlayerZombie
    public SlayerZombieSkill SlayerZombieSkill;

    //ZealotZombie
    public ZealotSkill ZealotSkill;

    //ArcherEnemy
    public ArcherEnemySkill ArcherEnemySkill;

    //ArcherZombie
    public ArcherZombieSkill ArcherZombieSkill;

    //RiflemanEnemy
    public RiflemanEnemySkill RiflemanEnemySkill;

    //RiflemanZombie
    public RiflemanZombieSkill RiflemanZombieSkill;

    //JavelineerEnemy
    [HideInInspector]
    public JavelineerEnemySkill JavelineerEnemySkill;

    //JavelineerZombie
    [HideInInspector]
    public JavelineerZombieSkill JavelineerZombieSkill;

    //PoisonsacZombie
    public PoisonsacZombieSkill PoisonsacZombieSkill;

    //PriestEnemy
    public PriestEnemySkill PriestEnemySkill;

    //PriestZombie
    public PriestZombieSkill PriestZombieSkill;

    //FiremageEnemy
    public FiremageEnemySkill FiremageEnemySkill;

    //FiremageZombie
    public FiremageZombieSkill FiremageZombieSkill;

    //IcemageEnemy
    [HideInInspector]
    public IcemageEnemySkill IcemageEnemySkill;

    //IcemageZombie
    [HideInInspector]
    public IcemageZombieSkill IcemageZombieSkill;

    //LichZombie
    public LichZombieSkill LichZombieSkill;

    /// <summary>
    /// Skill data for the five original bosses. GetSkillInfo returns entries of these objects for
    /// the KNIGHT, STONE_GIANT, AIR_ELEMENTAL, DRAGON and ARCHMAGE types, asking for them by
    /// generic roles such as BossMeleeAttack or RushAttack.
    /// </summary>
    public KnightEnemyInfo BossKnight;
    public StoneGiantEnemyInfo BossStoneGiant;
    public AirElementalInfo BossAirElemental;
    public DragonEnemyInfo BossDragon;
    public ArchmageEnemyInfo BossArchmage;

    /// <summary>
    /// Skill data for the small stone, air and dark elementals. In GetSkillInfo each answers
    /// CreatureMeleeAttack plus exactly one extra skill: RushAttack for stone and air, Spike for
    /// dark.
    /// </summary>
    public SmallEleStoneEnemyInfo SmallEleStone;
    public SmallEleAirEnemyInfo SmallEleAir;
    public SmallEleDarkEnemyInfo SmallEleDark;

    public DemolisherGearEnemyInfo DemolisherGear;

    /// <summary>
    /// The survival variants answer the same requests as the matching original bosses in
    /// GetSkillInfo and add more. The knight adds JumpAttack, the stone giant ShakeAttack, the air
    /// elemental Spike, the dragon CryAttack and FireBurn, and the archmage BlackHole.
    /// </summary>
    public SurvivalKnightEnemyInfo SurvivalKnight;
    public SurvivalStoneGiantEnemyInfo SurvivalStoneGiant;
    public SurvivalAirElementalInfo SurvivalAirElemental;
    public SurvivalDragonEnemyInfo SurvivalDragon;
    public SurvivalArchmageEnemyInfo SurvivalArchmage;

    /*****【默认值】********************************************************/

    //血量降低时
    public float m_LowerHpPercent;
    //血量降低时
    public Color m_LowerHpColor;

	/// <summary>
	/// Init writes these colors into MainColorChangeBehaviour.sColors: SlowMoveColor into slot 0,
	/// PoisonColor into slot 1 and m_ChainColor into slot 2. Each is paired with an interval in the
	/// same slot of sIntervals.
	/// </summary>
	public Color PoisonColor;
	public Color SlowMoveColor;
	public Color m_ChainColor;

    //中毒间隔
    public float PoisonInterval = 0.3f;
    /// <summary>
    /// Paired with SlowMoveColor in slot 0 of MainColorChangeBehaviour.sIntervals by Init.
    /// PoisonInterval fills slot 1 and ChainTimeInterval fills slot 2 in the same way.
    /// </summary>
    public float SlowMoveInterval = 0.3f;
    public float ChainStartTime = 1.0f;
    public float ChainMaxTime = 10.0f;
    public float ChainValueScale = 1.0f;

    //CHAIN时间间隔
    public float ChainTimeInterval = 1.0f;
    //CHAIN提升攻击力
    public float ChainAttackPowerIncrease = 1.2f;
    //CHAIN提升碰撞
    public float ChainCollisionIncrease = 1.2f;
    //TEAMCOMBO动画速度倍数
    public float TeamComboAnimationScale = 1.2f;
    //TEAMCOMBO移动速度倍数
    public float TeamComboMoveSpeedScale = 1.2f;
    public float TeamComboVFXScale = 1.5f;

    //敌人共享攻击CD
    public float EnemyShareAttackInterval = 1f;
    /// <summary>
    /// Init pushes this value into Enemy.mShareSkillTimer, and EnemyShareAttackInterval into
    /// Creature.EnemyAttackTimer. Both are static timers, so each value is held once per class
    /// rather than per creature instance.
    /// </summary>
    public float EnemyShareSkillInterval = 1f;

    //助手使用计算点的有限时间
    public float HelpAttackPositionInvalidTime = 5.0f;

    public float AnimatorSpeedWhenHit = 1.0f;

    //助手加速临界距离
    public Vector2 AssistantSpeedChangeDistance = new Vector2(10, 30);

    public int Assist1StartState = 2;
    public int Assist2StartState = 2;
    public int PlayerStartCombo4State = 4;
    public float EnemyPreCastSkillTime = 3.0f;
    public float CameraFocusOnSkillUnitTime = 1.0f;
    
    //货币系统
    public MoneyBase MoneySet;

    public InfectInterval InfectIntervalTime;

    public bool AssistantAffected;
    public bool EnemyAffected;

    public float TimeOfAnimatorChange;
   
    public SummonParameter SummonParameter;
    
    //用来搜索、替查 新人怪物名
    public CharacterNameTable characterNameTable;

    //没有敌人时会挖地3尺挖出新怪
    public bool spawnEnemyWhenNoEnemy = false;
    
    /// <summary>
    /// 比attack player等级低的敌人会在被攻击者打死后减少相应比例的经验值
    /// 0到1之间
    /// </summary>
    public float[] EnemyExpDecrease;

    /// <summary>
    /// Labels for the creature table rows, 35 in all, kept in row order. Position 21 holds the
    /// first label that begins with Boss. That matches the 21 the boss reward lookups subtract from
    /// a creature type, and the five labels from position 30 onward are a second boss set.
    /// </summary>
    public static string[] mRowNames = {   "战士",
                                           "战士怪",
                                           "武士",
                                           "武士怪",
                                           "大剑士",
                                           "大剑士怪",
                                           "狂徒",
                                           "弓箭手",
                                           "弓箭手怪",
                                           "火枪手",
                                           "火枪手怪",
                                           "投枪手",
                                           "投枪手怪",
                                           "毒囊",
                                           "火法",
                                           "火法怪",
                                           "冰法",
                                           "冰法怪",
                                           "牧师",
                                           "牧师怪",
                                           "巫妖",
                                           "Boss骑士",
                                           "Boss石巨人",
                                           "Boss风元素",
                                           "Boss飞龙",
                                           "Boss大法师",
                                           "小土元素",
                                           "小风元素",
                                           "小黑暗元素",
                                          "投石车",
                                          "新Boss黑骑士",
                                          "新Boss水晶巨人",
                                          "新Boss雷元素",
                                          "新Boss白龙",
                                          "新Boss超法师"
                                        };

    /// <summary>
    /// Column labels for a creature row, kept as a static array next to mRowNames. The first group
    /// names ranges and base stats, later ones growth, elite and per-star bonuses, and the last
    /// seven name status effects.
    /// </summary>
    public static string[] mColumnNames = { "检测范围",
                                          "攻击范围",
                                          "近身攻击范围",
                                          "跟随距离",
                                          "HP",
                                          "攻击力",
                                          "近身攻击力",
                                          "防御力",
                                          "攻击速度",
                                          "近身攻击速度",
                                          "idle旋转速度",
                                          "移动速度",
                                          "暴击率",
                                          "技能发动率",
                                          "HP成长",
                                          "攻击力成长",
                                          "防御力成长",
                                          "10级后每5级HP加成",
                                          "10级后每5级攻击加成",
                                          "10级后每5级防御加成",
                                          "仇恨",
                                          "精英HP加成",
                                          "精英攻击力加成",
                                          "精英防御力加成",
                                          "每一星提升hp",
                                          "每一星提升攻击",
                                          "每一星提升防御",               
                                          "精英攻击速度",
                                          "精英移动速度",
                                          "精英暴击率",
                                          "精英技能率",
                                          "受力减弱",
                                          "Stun",
                                          "Halt",
                                          "IgnoreDefense",
                                          "ReduceDefense",
                                          "Poision",
                                          "SlowMove",
                                          "Frozen"
                                        };

    /// <summary>
    /// Returns the component registered by Init. Any caller that runs before Init gets null and
    /// fails at its first member access.
    /// </summary>
    public static CreatureParameter GetInstance()
    {
        return ME;
    }

    //用Type搜索表格属性
    public CreatureParam GetParam(ECreatureType type)
    {
        // Indexes mCreatureParams by the numeric value of the enum. The array therefore needs one
        // entry per creature type in enum order, and a type value past the end throws
        // IndexOutOfRangeException.
        return mCreatureParams[(int)type];
    }

    /// <summary>
    /// 用来获取具体动物的技能、数值信息
    /// </summary>
    /// <param name="creatureType"></param>
    /// <param name="skillType"></param>
    /// <returns></returns>
    public CreatureSkillInfo GetSkillInfo(ECreatureType creatureType, ESkillType skillType)
    {
        // Each creature type has its own chain of skill checks. A skill the chain does not list
        // reaches that case's break and ends at the error log and null return after the switch, so
        // callers need to handle null. Zombie variants map the generic steps CreatureMeleeAttack
        // to CreatureMeleeAttack3, or the ranged versions, onto their four combo entries. For
        // example, SLAYER_ZOMBIE with CreatureMeleeAttack2 returns Combo3.
        switch (creatureType)
        {
            //Soldier Enemy
            case ECreatureType.SOLDIER_ENEMY:
                // Enemy types answer only their basic attack and two named skills. Combo steps
                // such as CreatureMeleeAttack1 are not listed for them and end in the null return.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SoldierEnemySkill.MeleeAttack;
                }
                else if (skillType == ESkillType.ShieldBash)
                {
                    return this.SoldierEnemySkill.ShieldBash;
                }
                else if (skillType == ESkillType.WhirlWindBlade)
                {
                    return this.SoldierEnemySkill.WhirlWindBlade;
                }
                break;
            //Soldier Zombie
            case ECreatureType.SOLDIER_ZOMBIE:
                // The zombie soldier answers four melee steps plus four named skills. ShieldBash
                // and WhirlWindBlade are shared with the enemy soldier, while DeadlyBash and
                // StormBlade exist only here.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SoldierZombieSkill.MeleeAttack;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack1)
                {
                    return this.SoldierZombieSkill.MeleeAttack1;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack2)
                {
                    return this.SoldierZombieSkill.MeleeAttack2;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack3)
                {
                    return this.SoldierZombieSkill.MeleeAttack3;
                }
                else if (skillType == ESkillType.ShieldBash)
                {
                    return this.SoldierZombieSkill.ShieldBash;
                }
                else if (skillType == ESkillType.DeadlyBash)
                {
                    return this.SoldierZombieSkill.DeadlyBash;
                }
                else if (skillType == ESkillType.WhirlWindBlade)
                {
                    return this.SoldierZombieSkill.WhirlWindBlade;
                }
                else if (skillType == ESkillType.StormBlade)
                {
                    return this.SoldierZombieSkill.StormBlade;
                }
                break;
            //Slayer Enemy
            case ECreatureType.SLAYER_ENEMY:
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SlayerEnemySkill.MeleeAttack;
                }
                else if (skillType == ESkillType.SwordBlast)
                {
                    return this.SlayerEnemySkill.SwordBlast;
                }
                else if (skillType == ESkillType.BloodySlash)
                {
                    return this.SlayerEnemySkill.BloodySlash;
                }
                break;
            //Slayer Zombie
            case ECreatureType.SLAYER_ZOMBIE:
                // The generic melee steps land on Combo1 to Combo4 here, not on fields named
                // MeleeAttack, so a MeleeAttack field on this skill object would never be
                // returned.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SlayerZombieSkill.Combo1;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack1)
                {
                    return this.SlayerZombieSkill.Combo2;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack2)
                {
                    return this.SlayerZombieSkill.Combo3;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack3)
                {
                    return this.SlayerZombieSkill.Combo4;
                }
                else if (skillType == ESkillType.SwordBlast)
                {
                    return this.SlayerZombieSkill.SwordBlast;
                }
                else if (skillType == ESkillType.SuperBlast)
                {
                    return this.SlayerZombieSkill.SuperBlast;
                }
                else if (skillType == ESkillType.BloodySlash)
                {
                    return this.SlayerZombieSkill.BloodySlash;
                }
                break;
            //Zealot Zombie
            case ECreatureType.ZEALOT_ZOMBIE:
                // Besides the four combo steps, this case answers base skills and their numbered
                // or Push variants (ClawDance3, WildDance3, ShockingHitPush), each requested by
                // its own skill type.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.ZealotSkill.ComboAttack1;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack1)
                {
                    return this.ZealotSkill.ComboAttack2;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack2)
                {
                    return this.ZealotSkill.ComboAttack3;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack3)
                {
                    return this.ZealotSkill.ComboAttack4;
                }
                else if (skillType == ESkillType.ClawDance)
                {
                    return this.ZealotSkill.ClawDance;
                }
                else if (skillType == ESkillType.ClawDance3)
                {
                    return this.ZealotSkill.ClawDance3;
                }
                else if (skillType == ESkillType.WildDance)
                {
                    return this.ZealotSkill.WildDance;
                }
                else if (skillType == ESkillType.WildDance3)
                {
                    return this.ZealotSkill.WildDance3;
                }
                else if (skillType == ESkillType.ShockingHit)
                {
                    return this.ZealotSkill.ShockingHit;
                }
                else if (skillType == ESkillType.ShockingHitPush)
                {
                    return this.ZealotSkill.ShockingHitPush;
                }
                break;
            //Archer Enemy
            case ECreatureType.ARCHER_ENEMY:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.ArcherEnemySkill.RangeAttack;
                }
                else if (skillType == ESkillType.PenetratingShot)
                {
                    return this.ArcherEnemySkill.PenetratingShot;
                }
                else if (skillType == ESkillType.CurvedArrow)
                {
                    return this.ArcherEnemySkill.CurvedArrow;
                }
                break;
            //Archer Zombie
            case ECreatureType.ARCHER_ZOMBIE:
                // The four ranged steps map to RangeAttack to RangeAttack3 in order, followed by
                // four named shots. BreakingShot and RainOfArrows are answered only for the zombie
                // archer.
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.ArcherZombieSkill.RangeAttack;
                }
                else if (skillType == ESkillType.CreatureRangeAttack1)
                {
                    return this.ArcherZombieSkill.RangeAttack1;
                }
                else if (skillType == ESkillType.CreatureRangeAttack2)
                {
                    return this.ArcherZombieSkill.RangeAttack2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.ArcherZombieSkill.RangeAttack3;
                }
                else if (skillType == ESkillType.PenetratingShot)
                {
                    return this.ArcherZombieSkill.PenetratingShot;
                }
                else if (skillType == ESkillType.BreakingShot)
                {
                    return this.ArcherZombieSkill.BreakingShot;
                }
                else if (skillType == ESkillType.CurvedArrow)
                {
                    return this.ArcherZombieSkill.CurvedArrow;
                }
                else if (skillType == ESkillType.RainOfArrows)
                {
                    return this.ArcherZombieSkill.RainOfArrows;
                }
                break;
            //Rifleman Enemy
            case ECreatureType.RIFLEMAN_ENENMY:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.RiflemanEnemySkill.NormalAttack;
                }
                else if (skillType == ESkillType.RapidCannon)
                {
                    return this.RiflemanEnemySkill.RapidCannon;
                }
                else if (skillType == ESkillType.ClusterGrenade)
                {
                    return this.RiflemanEnemySkill.ClusterGrenade;
                }
                break;
            //Rifleman Zombie
            case ECreatureType.RIFLEMAN_ZOMBIE:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.RiflemanZombieSkill.ComboAttack1;
                }
                else if (skillType == ESkillType.CreatureRangeAttack1)
                {
                    return this.RiflemanZombieSkill.ComboAttack2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack2)
                {
                    return this.RiflemanZombieSkill.ComboAttack3;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.RiflemanZombieSkill.ComboAttack4;
                }
                else if (skillType == ESkillType.RapidShoot)
                {
                    return this.RiflemanZombieSkill.RapidShoot;
                }
                else if (skillType == ESkillType.RapidCannon)
                {
                    return this.RiflemanZombieSkill.RapidCannon;
                }
                else if (skillType == ESkillType.ClusterGrenade)
                {
                    return this.RiflemanZombieSkill.ClusterGrenade;
                }
                break;
            //Javelineer Enemy
            case ECreatureType.JAVELINEER_ENEMY:
                // This type answers both a melee and a ranged basic request, each from its own
                // entry, alongside a single named skill.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.JavelineerEnemySkill.NormalMeleeAttack;
                }
                else if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.JavelineerEnemySkill.NormalRangeAttack;
                }
                else if (skillType == ESkillType.ShootingStar)
                {
                    return this.JavelineerEnemySkill.ShootingStar;
                }
                break;
            //Javelineer Zombie
            case ECreatureType.JAVELINEER_ZOMBIE:
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.JavelineerZombieSkill.NormalMeleeAttack;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack1)
                {
                    return this.JavelineerZombieSkill.ComboMeleeAttack1;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack2)
                {
                    return this.JavelineerZombieSkill.ComboMeleeAttack2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.JavelineerZombieSkill.ComboMeleeAttack3;
                }
                else if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.JavelineerZombieSkill.NormalRangeAttack;
                }
                else if (skillType == ESkillType.ShootingStar)
                {
                    return this.JavelineerZombieSkill.ShootingStar;
                }
                else if (skillType == ESkillType.MegaStar)
                {
                    return this.JavelineerZombieSkill.MegaStar;
                }
                break;
            //Poisonsac Zombie
            case ECreatureType.POISONSAC_ZOMBIE:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.PoisonsacZombieSkill.Combo1;
                }
                else if (skillType == ESkillType.CreatureRangeAttack1)
                {
                    return this.PoisonsacZombieSkill.Combo2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack2)
                {
                    return this.PoisonsacZombieSkill.Combo3;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.PoisonsacZombieSkill.Combo4;
                }
                else if (skillType == ESkillType.VenomSpray)
                {
                    return this.PoisonsacZombieSkill.VenomSpray;
                }
                else if (skillType == ESkillType.DeadlyVenom)
                {
                    return this.PoisonsacZombieSkill.DeadlyVenom;
                }
                break;
            //Priest Enemy
            case ECreatureType.PRIEST_ENEMY:
                // Priests take CreatureHeal as their basic request rather than an attack type, and
                // both priest variants answer the same three healing skills.
                if (skillType == ESkillType.CreatureHeal)
                {
                    return this.PriestEnemySkill.NormalHeal;
                }
                else if (skillType == ESkillType.HealingPulse)
                {
                    return this.PriestEnemySkill.HealingPulse;
                }
                else if (skillType == ESkillType.HealingShield)
                {
                    return this.PriestEnemySkill.HealingShield;
                }
                break;
            //Priest Zombie
            case ECreatureType.PRIEST_ZOMBIE:
                // Combo1 to Combo3 come from the melee steps. The fourth hit is reached through
                // PriestCombo4, not CreatureMeleeAttack3, which this case leaves unanswered.
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.PriestZombieSkill.Combo1;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack1)
                {
                    return this.PriestZombieSkill.Combo2;
                }
                else if (skillType == ESkillType.CreatureMeleeAttack2)
                {
                    return this.PriestZombieSkill.Combo3;
                }
                else if (skillType == ESkillType.PriestCombo4)
                {
                    return this.PriestZombieSkill.Combo4;
                }
                else if (skillType == ESkillType.CreatureHeal)
                {
                    return this.PriestZombieSkill.NormalHeal;
                }
                else if (skillType == ESkillType.HealingPulse)
                {
                    return this.PriestZombieSkill.HealingPulse;
                }
                else if (skillType == ESkillType.HealingShield)
                {
                    return this.PriestZombieSkill.HealingShield;
                }
                break;
            //Firemage Enemy
            case ECreatureType.FIREMAGE_ENEMY:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.FiremageEnemySkill.NormalAttack;
                }
                else if (skillType == ESkillType.FirePillar)
                {
                    return this.FiremageEnemySkill.FirePillar;
                }
                else if (skillType == ESkillType.FireShield)
                {
                    return this.FiremageEnemySkill.FireShield;
                }
                break;
            //Firemage Zombie
            case ECreatureType.FIREMAGE_ZOMBIE:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.FiremageZombieSkill.ComboAttack1;
                }
                else if (skillType == ESkillType.CreatureRangeAttack1)
                {
                    return this.FiremageZombieSkill.ComboAttack2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack2)
                {
                    return this.FiremageZombieSkill.ComboAttack3;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.FiremageZombieSkill.ComboAttack4;
                }
                else if (skillType == ESkillType.FirePillar)
                {
                    return this.FiremageZombieSkill.FirePillar;
                }
                else if (skillType == ESkillType.FireShield)
                {
                    return this.FiremageZombieSkill.FireShield;
                }
                break;
            //Icemage Enemy
            case ECreatureType.ICEMAGE_ENEMY:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.IcemageEnemySkill.NormalAttack;
                }
                else if (skillType == ESkillType.IceSpike)
                {
                    return this.IcemageEnemySkill.IceSpike;
                }
                break;
            //Icemage Zombie
            case ECreatureType.ICEMAGE_ZOMBIE:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.IcemageZombieSkill.NormalAttack;
                }
                else if (skillType == ESkillType.IceSpike)
                {
                    return this.IcemageZombieSkill.IceSpike;
                }
                else if (skillType == ESkillType.IceSpread)
                {
                    return this.IcemageZombieSkill.IceSpread;
                }
                break;
            //Lich Zombie
            case ECreatureType.LICH_ZOMBIE:
                if (skillType == ESkillType.CreatureRangeAttack)
                {
                    return this.LichZombieSkill.Combo1;
                }
                else if (skillType == ESkillType.CreatureRangeAttack1)
                {
                    return this.LichZombieSkill.Combo2;
                }
                else if (skillType == ESkillType.CreatureRangeAttack2)
                {
                    return this.LichZombieSkill.Combo3;
                }
                else if (skillType == ESkillType.CreatureRangeAttack3)
                {
                    return this.LichZombieSkill.Combo4;
                }
                else if (skillType == ESkillType.DeathImpact)
                {
                    return this.LichZombieSkill.DeathImpact;
                }
                else if (skillType == ESkillType.DevilCurse)
                {
                    return this.LichZombieSkill.DevilCurse;
                }
                break;
            //Knight
            case ECreatureType.KNIGHT:
                // Bosses answer BossMeleeAttack for their basic hit instead of the creature-level
                // attack types. RecoverAttack is answered for every original boss.
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.BossKnight.NormalAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.BossKnight.RecoverAttack;
                }
                else if (skillType == ESkillType.SpinAttack)
                {
                    return this.BossKnight.SpinAttack;
                }
                else if (skillType == ESkillType.ThrowAttack)
                {
                    return this.BossKnight.ThrowAttack;
                }
                break;
            //StoneGiant
            case ECreatureType.STONE_GIANT:
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.BossStoneGiant.NormalAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.BossStoneGiant.RecoverAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.BossStoneGiant.RushAttack;
                }
                else if (skillType == ESkillType.ThrowStoneAttack)
                {
                    return this.BossStoneGiant.ThrowStoneAttack;
                }
                break;
            //AirElemental
            case ECreatureType.AIR_ELEMENTAL:
                // Generic roles map to named entries here: BossRangeAttack returns ThunderBall and
                // RushAttack returns CycloneRush. Callers therefore ask by role, not by the
                // skill's own name.
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.BossAirElemental.MeleeAttack;
                }
                else if (skillType == ESkillType.BossRangeAttack)
                {
                    return this.BossAirElemental.ThunderBall;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.BossAirElemental.CycloneRush;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.BossAirElemental.RecoverAttack;
                }
                else if (skillType == ESkillType.ThunderSummon)
                {
                    return this.BossAirElemental.ThunderSummon;
                }
                break;
            //Dragon flying
            case ECreatureType.DRAGON:
                // Same role mapping as for the air elemental: BossMeleeAttack gives PounceAttack,
                // BossRangeAttack gives FlyRangeAttack and RushAttack gives FlySprintAttack.
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.BossDragon.PounceAttack;
                }
                else if (skillType == ESkillType.FlameAttack)
                {
                    return this.BossDragon.FlameAttack;
                }
                else if (skillType == ESkillType.BossRangeAttack)
                {
                    return this.BossDragon.FlyRangeAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.BossDragon.FlySprintAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.BossDragon.RecoverAttack;
                }
                break;
            // The archmage has no BossMeleeAttack entry. Its skills are requested as LightingRay,
            // Spike, Cyclone and RecoverAttack, so a basic boss melee request ends in the null
            // return.
            case ECreatureType.ARCHMAGE:
                if (skillType == ESkillType.LightingRay)
                {
                    return this.BossArchmage.LightningRayAttack;
                }
                else if (skillType == ESkillType.Spike)
                {
                    return this.BossArchmage.SpikeAttack;
                }
                else if (skillType == ESkillType.Cyclone)
                {
                    return this.BossArchmage.CycloneAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.BossArchmage.RecoverAttack;
                }
                break;
            //SmallStone
            case ECreatureType.SMALL_ELEMENT_STONE:
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SmallEleStone.MeleeAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.SmallEleStone.RushAttack;
                }
                break;
            //SmallAir
            case ECreatureType.SMALL_ELEMENT_AIR:
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SmallEleAir.MeleeAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.SmallEleAir.RushAttack;
                }
                break;
            //SmallDark
            case ECreatureType.SMALL_ELEMENT_DARK:
                if (skillType == ESkillType.CreatureMeleeAttack)
                {
                    return this.SmallEleDark.MeleeAttack;
                }
                else if (skillType == ESkillType.Spike)
                {
                    return this.SmallEleDark.SpikeSkill;
                }
                break;
            //DemolisherGear
            case ECreatureType.DEMOLISHER:
                // Only DemolisherThrowStone resolves for this type, so the demolisher has a single
                // skill entry and every other request returns null.
                if (skillType == ESkillType.DemolisherThrowStone)
                {
                    return this.DemolisherGear.ThrowStoneSkill;
                }
                break;
            //SurvivalKnight
            case ECreatureType.SURVIVAL_KNIGHT:
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.SurvivalKnight.NormalAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.SurvivalKnight.RecoverAttack;
                }
                else if (skillType == ESkillType.SpinAttack)
                {
                    return this.SurvivalKnight.SpinAttack;
                }
                else if (skillType == ESkillType.ThrowAttack)
                {
                    return this.SurvivalKnight.ThrowAttack;
                }
                else if(skillType == ESkillType.JumpAttack)
                {
                    return this.SurvivalKnight.JumpAttack;
                }
                break;
            //SurvivalStoneGiant
            case ECreatureType.SURVIVAL_STONE_GIANT:
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.SurvivalStoneGiant.NormalAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.SurvivalStoneGiant.RecoverAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.SurvivalStoneGiant.RushAttack;
                }
                else if (skillType == ESkillType.ThrowStoneAttack)
                {
                    return this.SurvivalStoneGiant.ThrowStoneAttack;
                }
                else if (skillType == ESkillType.ShakeAttack)
                {
                    return this.SurvivalStoneGiant.ShakeAttack;
                }
                break;
            //SurvivalAirElemental
            case ECreatureType.SURVIVAL_AIR_ELEMENTAL:
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.SurvivalAirElemental.MeleeAttack;
                }
                else if (skillType == ESkillType.BossRangeAttack)
                {
                    return this.SurvivalAirElemental.ThunderBall;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.SurvivalAirElemental.CycloneRush;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.SurvivalAirElemental.RecoverAttack;
                }
                else if (skillType == ESkillType.ThunderSummon)
                {
                    return this.SurvivalAirElemental.ThunderSummon;
                }
                else if (skillType == ESkillType.Spike)
                {
                    return this.SurvivalAirElemental.SpikeAttack;
                }
                break;
            //SurvivalDragon
            case ECreatureType.SURVIVAL_DRAGON:
                if (skillType == ESkillType.BossMeleeAttack)
                {
                    return this.SurvivalDragon.PounceAttack;
                }
                else if (skillType == ESkillType.FlameAttack)
                {
                    return this.SurvivalDragon.FlameAttack;
                }
                else if (skillType == ESkillType.BossRangeAttack)
                {
                    return this.SurvivalDragon.FlyRangeAttack;
                }
                else if (skillType == ESkillType.RushAttack)
                {
                    return this.SurvivalDragon.FlySprintAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.SurvivalDragon.RecoverAttack;
                }
                else if (skillType == ESkillType.CryAttack)
                {
                    return this.SurvivalDragon.CryAttack;
                }
                else if (skillType == ESkillType.FireBurn)
                {
                    return this.SurvivalDragon.FireBurnAttack;
                }
                break;
            //SurvivalArchmage
            case ECreatureType.SURVIVAL_ARCHMAGE:
                if (skillType == ESkillType.LightingRay)
                {
                    return this.SurvivalArchmage.LightningRayAttack;
                }
                else if (skillType == ESkillType.Spike)
                {
                    return this.SurvivalArchmage.SpikeAttack;
                }
                else if (skillType == ESkillType.Cyclone)
                {
                    return this.SurvivalArchmage.CycloneAttack;
                }
                else if (skillType == ESkillType.RecoverAttack)
                {
                    return this.SurvivalArchmage.RecoverAttack;
                }
                else if (skillType == ESkillType.BlackHole)
                {
                    return this.SurvivalArchmage.BlackHoleAttack;
                }
                break;
        }
        // Reached both by an unlisted creature type and by a listed type with an unlisted skill.
        // The log text does not tell the two apart.
        Debug.LogError("type wrong.");
        return null;
    }

    /// <summary>
    /// Experience for killing an enemy of the given level. The base comes from column 0 of the
    /// clamped level row, then shrinks when the local player outranks the enemy.
    /// </summary>
    public int GetKilledExperience(int level)
    {
        // Clamping keeps the row inside 0 to 24. For example, level 0 reads row 0 and level 30
        // reads row 24.
        int operatLevel = Mathf.Clamp(level, 1, MAX_LEVEL);
        int experience = m_Experiences[operatLevel - 1].m_ExperienceColumn[0];

        // Uses the raw level, not the clamped one, so an enemy above 25 still narrows the gap. It
        // also requires LocalPlayer.GetInstance() to return a player.
        int p = LocalPlayer.GetInstance().Level - level;

        // An enemy at the player's level or higher, or an empty ratio table, keeps the full base.
        // With table {0.9, 0.7, 0.5} and base 100: player 12 against enemy 10 gives gap 2 and 70,
        // and a gap of 5 is past the table and uses the last ratio, giving 50.
        if (p > 0 && EnemyExpDecrease.Length>0)
        {
            if (p <= EnemyExpDecrease.Length)
            {
                // The product is a float. Convert.ToInt32 rounds it to the nearest integer with
                // halves going to the even neighbour, so 45 × 0.5 = 22.5 becomes 22.
                experience = System.Convert.ToInt32(experience * EnemyExpDecrease[p-1]);
            }
            else
            {
                experience = System.Convert.ToInt32(experience * EnemyExpDecrease[EnemyExpDecrease.Length - 1]);
            }
        }
        return experience;
    }

    /// <summary>
    /// 助手角色升级时需要多少经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetExperienceInUpgrade(int level)
    {
        // Same clamp and row as GetKilledExperience but column 1, the amount an assistant needs to
        // level up. No player-gap adjustment applies.
        int operatLevel = Mathf.Clamp(level, 1, MAX_LEVEL);
        return m_Experiences[operatLevel - 1].m_ExperienceColumn[1];
    }

    public int GetBossKilledExperience(ECreatureType type)
    {
        // Subtracting 21 turns the creature type value into a row of m_BossRewardList, so a type
        // with value 21 reads row 0. A type below 21 gives a negative index and the array access
        // throws.
        int index = (int)type - 21;
        // In the arena sub mode, index % 9 folds the survival bosses (index 9 to 13) onto the five
        // base boss rows, and column 4 holds the arena experience. Example: index 11 uses row 2.
        if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
        {
            return m_BossRewardList[index%9].m_RewardList[4];
        }
        // Outside the arena sub mode every boss reads its own row, so the table needs a row at
        // each index used, including 9 to 13 for the survival bosses.
        return m_BossRewardList[index].m_RewardList[0];
    }

    public int GetBossKilledLoyalty(ECreatureType type)
    {
        int index = (int)type - 21;
        // Column 1 of the boss row holds loyalty. Unlike experience, there is no arena fold, so
        // the row is the same in every mode.
        return m_BossRewardList[index].m_RewardList[1];
    }

    public int GetBossKilledMoney(ECreatureType type)
    {
        int index = (int)type - 21;
        // Column 2 of the same boss row. GetBossMoneyAmount reads column 3 of it, so both money
        // values come from one entry.
        return m_BossRewardList[index].m_RewardList[2];
    }

    public int GetBossMoneyAmount(ECreatureType type)
    {
        int index = (int)type - 21;
        return m_BossRewardList[index].m_RewardList[3];
    }

    /// <summary>
    /// Maps a zombie type to its LoyaltyImprovement row. Improve_Num serves as the not-found
    /// marker, so any type without a case, including every enemy and boss type, logs an error and
    /// yields -1.
    /// </summary>
    private int GetImproveRowBy(ECreatureType eType)
    {
        LoyaltyImprovement.ERow eIndex = LoyaltyImprovement.ERow.Improve_Num;

        switch (eType)
        {
            case ECreatureType.SOLDIER_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Soldier; break;
            case ECreatureType.WARRIOR_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Warrior; break;
            case ECreatureType.ZEALOT_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Zealot; break;
            case ECreatureType.ARCHER_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Archer; break;
            case ECreatureType.RIFLEMAN_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Rifleman; break;
            case ECreatureType.POISONSAC_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_PoisonSac; break;
            case ECreatureType.FIREMAGE_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_FireMage; break;
            case ECreatureType.ICEMAGE_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_IceMage; break;
            case ECreatureType.LICH_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Lich; break;
            case ECreatureType.PRIEST_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Priest; break;
            case ECreatureType.SLAYER_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Slayer; break;
            case ECreatureType.JAVELINEER_ZOMBIE: eIndex = LoyaltyImprovement.ERow.Improve_Javelineer; break;
            default: break;
        }

        if (LoyaltyImprovement.ERow.Improve_Num != eIndex)
            return (int)eIndex;

        Debug.LogError("Missing loyalty information for " + eType);
        return -1;
    }

    /// <summary>
    /// Reads type, level and star level from the saved assistant and defers to that row's
    /// LoyaltyImprovement.GetAttackImproved. A type with no row gives 0, after the error already
    /// logged by GetImproveRowBy.
    /// </summary>
    public int GetAttackImproved(SerializedAssistant serializedAssistant)
    {
        ECreatureType eType = (ECreatureType)serializedAssistant.mType;
        int level = serializedAssistant.mLevel;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            LoyaltyImprovement data = m_ImprovementList[eIndex];
            point = data.GetAttackImproved(level, serializedAssistant.mStarsLevel);
        }

        return point;
    }

    /// <summary>
    /// Same lookup as the SerializedAssistant overload, for callers that hold the three values
    /// without a saved assistant.
    /// </summary>
    public int GetAttackImproved(ECreatureType Type, int level, int starsLv)
    {
        ECreatureType eType = Type;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            point = m_ImprovementList[eIndex].GetAttackImproved(level, starsLv);
        }

        return point;
    }

    /// <summary>
    /// Health counterpart of GetAttackImproved. It takes the same row and star level and returns 0
    /// for a type that has no loyalty row.
    /// </summary>
    public int GetHpImproved(SerializedAssistant serializedAssistant)
    {
        ECreatureType eType = (ECreatureType)serializedAssistant.mType;
        int level = serializedAssistant.mLevel;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            LoyaltyImprovement data = m_ImprovementList[eIndex];
            point = data.GetHpImproved(level, serializedAssistant.mStarsLevel);
        }

        return point;
    }

    public int GetHpImproved(ECreatureType Type, int level, int starsLv)
    {
        ECreatureType eType = Type;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            point = m_ImprovementList[eIndex].GetHpImproved(level, starsLv);
        }

        return point;
    }
    /// <summary>
    /// Defense counterpart of GetAttackImproved, with the same row lookup and the same 0 result
    /// when the type has no row.
    /// </summary>
    public int GetDefenseImproved(SerializedAssistant serializedAssistant)
    {
        ECreatureType eType = (ECreatureType)serializedAssistant.mType;
        int level = serializedAssistant.mLevel;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            LoyaltyImprovement data = m_ImprovementList[eIndex];
            point = data.GetDefenseImproved(level, serializedAssistant.mStarsLevel);
        }

        return point;
    }

    public int GetDefenseImproved(ECreatureType Type, int level, int starsLv)
    {
        ECreatureType eType = Type;
        int point = 0;

        int eIndex = GetImproveRowBy(eType);
        if (-1 != eIndex)
        {
            point = m_ImprovementList[eIndex].GetDefenseImproved(level, starsLv);
        }

        return point;
    }

    /// <summary>
    /// Solves v² = 2gh for the start speed at which a body slowing at FightFloating.Gravity rises
    /// exactly FightFloating.Up before stopping. For example, Up 2 and Gravity 9.8 give √39.2 ≈
    /// 6.26. A negative product makes Mathf.Sqrt return NaN.
    /// </summary>
    public void calculateFloatingBeginSpeed()
    {
        //根据起飞高度和重力加速度，计算起始速度
        float speed = Mathf.Sqrt(2 * FightFloating.Up * FightFloating.Gravity);

        FightFloating.SetBeginSpeed(speed);
    }

    /// <summary>
    /// Must run once before the lookups are used. It is a plain method, not a Unity callback, so it
    /// runs only when something calls it. A second call reaches the Add below with dictionaries
    /// already filled from the first run and throws.
    /// </summary>
    public void Init()
    {
        ME = this;
		// These static copies are taken once, so later edits to the source fields do not reach
		// Creature, Enemy or Assistant.
		Creature.EnemyAttackTimer.SetTimer(EnemyShareAttackInterval, false);
        Enemy.mShareSkillTimer.SetInterval(EnemyShareSkillInterval, false);
        Enemy.InvisibleTimeAfterBorn = EnemyInvisibleTimeAfterBorn;
        // Stored squared: a distance of 30 becomes 900.
        Assistant.TeleportToPlayerDistanceSqr = AssistantTeleportToPlayerDistance * AssistantTeleportToPlayerDistance;
        Assistant.HelpAttackPositionInvalidTime = HelpAttackPositionInvalidTime;
        //计算浮空值的起始速度
        calculateFloatingBeginSpeed();
        // Fills slots 0 to 4 of the shared color tables. Slow move, poison, chain and low HP take
        // their colors from fields. Slot 3 is fixed to red with a 0.1 second interval, and slot 4
        // uses a fixed 0.2 second interval instead of a field.
        MainColorChangeBehaviour.sColors[0] = SlowMoveColor;
        MainColorChangeBehaviour.sIntervals[0] = SlowMoveInterval;

        MainColorChangeBehaviour.sColors[1] = PoisonColor;
        MainColorChangeBehaviour.sIntervals[1] = PoisonInterval;

        MainColorChangeBehaviour.sColors[3] = Color.red;
        MainColorChangeBehaviour.sIntervals[3] = 0.1f;
        MainColorChangeBehaviour.sColors[2] = m_ChainColor;
        MainColorChangeBehaviour.sIntervals[2] = ChainTimeInterval;
        MainColorChangeBehaviour.sColors[4] = m_LowerHpColor;
        MainColorChangeBehaviour.sIntervals[4] = 0.2f;

        // Counts items per buff type so each hour maps to its 1-based position among items of that
        // type, in BuffDrugSet order. Example: type 0 entries with hours 1, 3 and 8 produce {1:1,
        // 3:2, 8:3}. The type value must be 0 to 3 to fit both four-slot arrays.
        int[] levelCounts = new int[4];
        foreach (BuffDrugProperty item in this.BuffDrugSet)
        {
            int type = (int)item.type;
            levelCounts[type]++;
            if (m_BuffSortedDic[type] == null)
            {
                m_BuffSortedDic[type] = new Dictionary<int, int>();
            }
            // Add throws ArgumentException when two items of one type share an hour. That also
            // stops the remaining items of the set from being indexed.
            m_BuffSortedDic[type].Add(item.hour, levelCounts[type]);
        }
    }

    public EqProperty GetEquipProperty(EqType type, int level = 1, int stars = 0)
    {
        // Linear search that returns the first EquipmentSet entry with the requested type. Later
        // entries of the same type are never reached.
        foreach (EqProperty item in this.EquipmentSet)
        {
            if (type == item.type)
            {
                return item;
            }
        }

        Debug.LogError("Could not find EqType: " + type + " in excel.prefab.");
        return null;
    }

    public MedicinalProperty GetMedicineProperty(MedicinalType type)
    {
        // Searches the array of the instance registered through GetInstance rather than this
        // component's own, so it depends on Init having run. The first matching entry wins, and a
        // miss logs and returns null.
        foreach (MedicinalProperty item in GetInstance().MedicinalSet)
        {
            if (item.type == type)
            {
                return item;
            }
        }

        Debug.LogError("Could not find MedicinalType: " + type + " in excel.prefab.");
        return null;
    }

    public int GetLevelUpMoney(int lev, int starsLv)
    {
        // Converts the 1-based level to a row of m_CreatureMoneyList. The cost is column 0 plus
        // column 2 per star: with row {100, 40, 20, 5} and 3 stars, 100 + 20 × 3 = 160.
        --lev;
        if (null != m_CreatureMoneyList && 0 <= lev && m_CreatureMoneyList.Length > lev)
        {
            CreatureMoney element = m_CreatureMoneyList[lev];
            return element.m_Rows[0] + element.m_Rows[2] * starsLv;
        }

        // A null table or a level outside it logs the already decremented value, one less than
        // passed in, and returns 9999999.
        Debug.LogError("Failed to GetLevelUpMoney for level: " + lev);
        return 9999999;
    }

    public int GetDismissMoney(int lv, int starsLv)
    {
        // Same row as GetLevelUpMoney, but the payout uses columns 1 and 3: with row {100, 40, 20,
        // 5} and 3 stars, 40 + 5 × 3 = 55.
        --lv;
        if (null != m_CreatureMoneyList && 0 <= lv && m_CreatureMoneyList.Length > lv)
        {
            CreatureMoney element = m_CreatureMoneyList[lv];
            return element.m_Rows[1] + element.m_Rows[3] * starsLv;
        }

        Debug.LogError("Failed to GetLevelUpMoney for level: " + lv);
        // A null table or a level outside it returns 0, so no money is paid out.
        return 0;
    }

    /// <summary>
    /// The scene selects the row, and the type's position in ZombieDropRate.CreatureTypes selects
    /// the column of m_Rates.
    /// </summary>
    public float GetDropSummonStoneRate(int scene, ECreatureType type)
    {
        if (0 <= scene && scene < m_ZombieSummonStoneDropRateList.Length)
        {
            int index = -1;
            for (int i = 0; i < ZombieDropRate.CreatureTypes.Length; i++)
            {
                if (type == ZombieDropRate.CreatureTypes[i])
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                return m_ZombieSummonStoneDropRateList[scene].m_Rates[index];
            }
            else
            {
                Debug.LogWarning(" Do not drop zombie for " + type);
            }
        }

        // Both misses return -1.0: an out-of-range scene silently, and a type absent from
        // ZombieDropRate.CreatureTypes after a warning.
        return -1.0f;
    }

    /// <summary>
    /// One dictionary per buff drug type, filled by Init from BuffDrugSet. An entry stays null when
    /// no item of that type exists.
    /// </summary>
    private Dictionary<int, int>[] m_BuffSortedDic = new Dictionary<int, int>[4];

    /// <summary>
    /// Returns the 1-based rank of the hour among items of that type. A type with no items has a
    /// null dictionary and throws NullReferenceException, and an hour not in the set throws
    /// KeyNotFoundException.
    /// </summary>
    public int GetLevel(EBuffDrugType type, int hour)
    {
        return m_BuffSortedDic[(int)type][hour];
    }

    /// <summary>
    /// Linear search over HatSet that returns the first entry of the requested type. Unlike the
    /// equipment and medicine lookups, a miss returns null without logging.
    /// </summary>
    public HatProperty GetHatProperty(EqType type)
    {
        for (int i = 0; i < this.HatSet.Length; i++)
        {
            if (type == this.HatSet[i].type)
            {
                return this.HatSet[i];
            }
        }
        return null;
    }
}
