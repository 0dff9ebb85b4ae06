/*
 * Declares shared game-wide types: enums for equipment, character stats, UI pages, game and
 * network modes and battle states, plus small data structs and listener interfaces that other
 * classes implement or pass around. Nothing here holds state or runs logic. Several enums pin
 * explicit numbers while others rely on declaration order, so reordering or inserting members
 * changes the numbers of any values stored or cast elsewhere. The AnimationOrTween namespace at
 * the end holds the tween trigger, direction and enable or disable options.
 */
using UnityEngine;

/// <summary>
/// Predicate over a creature and a float value, returning true when the condition holds for that
/// pair.
/// </summary>
public delegate bool FloatConditionDelegate(Creature creature, float value);

public enum EqType
{
    //▒▒主武器槽装备▒▒
    SWORD_LV1     = 0,      
    SWORD_LV2     = 1,      
    SWORD_LV3     = 2,      
    SWORD_LV4     = 3,      

    
    BIG_SWORD_LV1 = 10,      
    BIG_SWORD_LV2 = 11,      
    BIG_SWORD_LV3 = 12,      
    BIG_SWORD_LV4 = 13,      

   
    FIST_LV1      = 20,      
    FIST_LV2      = 21,      
    FIST_LV3      = 22,     
    FIST_LV4      = 23,     

  
    BOW_LV1       = 30,      
    BOW_LV2       = 31,      
    BOW_LV3       = 32,     
    BOW_LV4       = 33,     

   
    GUN_LV1       = 40,     
    GUN_LV2       = 41,     
    GUN_LV3       = 42,      
    GUN_LV4       = 43,     

   
    POISON_GUN_LV1 = 50,      
    POISON_GUN_LV2 = 51,      
    POISON_GUN_LV3 = 52,      
    POISON_GUN_LV4 = 53,      
    
    WAND_LV1      =60,       
    WAND_LV2      =61 ,      
    WAND_LV3      =62,       
    WAND_LV4      =63,       
    
    BOOK_LV1      = 70,      
    BOOK_LV2      = 71,      
    BOOK_LV3      = 72,     
    BOOK_LV4      = 73,     
     
    SKULL_LV1     = 80,
    SKULL_LV2     = 81,
    SKULL_LV3     = 82,
    SKULL_LV4     = 83,
     
  
    //▒▒副武器槽装备▒▒
   
    BRONZE_LV1             =200 ,
    BRONZE_LV2             =201 ,    
    BRONZE_LV3             =202 ,

  
    /// <summary>
    /// Secondary-slot ids run consecutively from 200 with three levels per kind, so BRONZE takes
    /// 200 to 202 and NECKLACE follows at 203 with no gap.
    /// </summary>
    NECKLACE_LV1           =203 ,
    NECKLACE_LV2           =204 , 
    NECKLACE_LV3           =205 ,
    
   
    TOOTH_LV1              =206 , 
    TOOTH_LV2              =207 , 
    TOOTH_LV3              =208 ,

  
    STRONGHEART_LV1        =209 , 
    STRONGHEART_LV2        =210 , 
    STRONGHEART_LV3        =211 ,
   
    RETURNBLOOD            =212, 
    SOUL                   =213 ,
    RING                  =214 , 
     HEAD_BAND          =215, 

     /// <summary>
     /// These lowercase entries keep the secondary numbering going, from 216 through 223.
     /// </summary>
     horn = 216,
     knight = 217,
     devil = 218,
     samurai = 219,
     xmas = 220,
     pumpkin = 221,
     steampunk = 222,
     firecrown = 223,
    
    /// <summary>
    /// 255 is the largest value a byte can hold and lies above every other id here, so it cannot
    /// collide with a real item.
    /// </summary>
    NONE			       =255 ,
}

public enum Property
{
    /// <summary>
    /// No member is given a number, so each takes its position: mBaseHp is 0 and coldDownTime is
    /// 15. Inserting a member shifts every later value.
    /// </summary>
    mBaseHp,
	mBaseAtk,	
	mBaseDef ,		
	mHpRate,	
	mAtkRate,
	mDefRate ,		
	mExp,	
    
    skillDamage,
    normalDamage,
    increaseRange,
    autoIncreaseHp,
    
    increaseChain,
    ImmuneDebuff,
    
    mIdleTime,
    mIntervalTime,
    coldDownTime,
};

public enum DifficultyLevel
{
    Easy,
    Normal,
    Hard,
}

public enum MedicinalType
{
	BOTTLE_HP = 0,
	BOTTLE_LIFE = 1,
    BOTTLE_TRANSFORM = 2,
    NONE = 3,
    /// <summary>
    /// COUNT is one past NONE, so it equals the number of members declared before it.
    /// </summary>
    COUNT = 4,
}

public enum PageMessage
{
	Message_none,
    PageMulti_MultiPlayerMode,
    PageMulti_SinglePlayerMode,
    GameCenter,
    PageStart,
    PageMulti,
    PageTeam,
    PageEquip,
    PageSkill,
    PageShop,
    PageSettle,
    Deprecated,
    PageUpgrade_New,
    PageSummon,
    PageTransform,
    PageUpgrade,
    PageUpgrade_NewFromTeam,
};

public struct SoundTime
{
	public float time;
	public ESoundName sound;
}

public enum LootType
{
    Money = 0,
    Enegy = 1,
    Item = 2,
    Ore = 3,
    Venus = 4,
    SummonStone = 5,
    ConversionPotion = 6,
}

public enum NpcType
{
	Normal = 0,
	Businessman = 1,
	Barkeeper = 2,
}

public enum MultiButton
{
    Left, 
    Right
}

public enum TellarenGame
{
    /// <summary>
    /// Starting at -1 makes the first real game 0, with each later game counting up from there.
    /// </summary>
    None = -1,
    StarWarfare,
    AmazingRunner,
    Borderlands
}

public enum IAPItemType
{
    ExchangeMirthril,
    ExchangeCoin,
    ExchangeOre,
}

public enum VIPPackage
{
    /// <summary>
    /// Because NONE is -1, VIP_PACK_6 is 0, VIP_PACK_10 is 1 and VIP_PACK_15 is 2; the digits in
    /// the names are not the values.
    /// </summary>
    VIP_PACK_NONE = -1,
    VIP_PACK_6,
    VIP_PACK_10,
    VIP_PACK_15,
}

public enum MultiPlayerMessage
{
    Message_Create,
    Message_none,
}
	
public enum ICloudResult
{
	Nothing = 0,
	NoData,
	ExsitData,
	NeedUpdateRMS,
	Exception
}

public enum SubMode
{
    Story,
    Arena_Survival,
    Multiplayer,
}

public enum NetworkType
{
    Single = 0,
    MultiPlayer_Internet = 1,
    
}

public enum Mode
{
    CatchFlag = 0,
    FreeForAll = 1,
    All = 2,
}


public enum TeamSkillColor
{
    RED_WARRIOR,
    YELLOW_RANGER,
    BLUE_MAGIC,
    COLORFUL_ALL
}

public enum RobotRoomState
{
    Idle,
    Playing,
}

public enum PlayerStateNetwork
{
    WaitingInRoom,
    Playing,
}

public enum OnlineBattleState
{
    PlayingBattle,
    MatchIntervalRest,
    Null,
}

public enum SeparateLevel
{
    /// <summary>
    /// lv1 is declared after lv5, so lv2 is 0 and lv1 is 4; num is 5, the count of levels before
    /// it.
    /// </summary>
    lv2,
    lv3,
    lv4,
    lv5,
    lv1,
    num,
}

public struct WeaponInfo
{
	public byte mWeaponNameNumber;
}

public enum StartButtonType
{
	SoundOn,
	SoundOff,
	CombomOn,
	CombomOff,
	None,
}

public enum HUDButtonType
{
    QUIT,
    CONTINUE,
    RESTART,
    NONE,
}

public enum SurvialEnemyType
{
    Melee,
    Range,
    Priest,
    Knight,
    StoneGiant,
    AirElemental,
    Dragon,
    Archmage,
}
	
[System.Serializable]
public enum EventFunction
{
	/// <summary>
	/// Only disappear is pinned at 0, and the rest count up to teleport at 8, so reordering changes
	/// what any serialized number means.
	/// </summary>
	disappear =0,
    appear,
    run,
    stop,
    carryPlayer,
    cameraCut,
    cameraPath,
    killAllGear,
    teleport,
}

public enum EventRelation
{
	NONE,
    LAST,
    NEXT,
	LOOP,
}

public enum FloatingState
{
    UP,
    KEEP,
    DOWN,
    TOP_KEEP,
    NONE,

}
public enum InGameVideoAds
{
	/// <summary>
	/// The two negative entries sit below the providers, which start at 0 with Tellaren, then
	/// Flurry at 1 and Adcolony at 2.
	/// </summary>
	MoreGame = -2,
	None = -1,
    Tellaren,
    Flurry,
	Adcolony,
}

public struct HitTargetInfo
{
    public Vector3 Position;
}

public struct PlayerPing
{
    public int channelId;
    /// <summary>
    /// A short holds ping values up to 32767.
    /// </summary>
    public short ping;
}

public struct SkillChanceData
{
    public float chance;
    public ICharacterSkill skill;
}
public interface InGameMenuButtonListener
{
	void OnButtonEvent(UIButtonX.ButtonInfo info);
}

public interface UIMsgListener
{
	void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId);
}

public interface InGameMenuListener
{
    void OnCloseButtonClick();
}

public interface InternalTriggerInterface
{
    /// <summary>
    /// These signatures match Unity's trigger message names, so a MonoBehaviour implementing the
    /// interface also receives those physics callbacks.
    /// </summary>
    void OnTriggerEnter(Collider other);
    void OnTriggerStay(Collider other);
}

public enum scrollType
{
	IsDragging,
	IsCursor,
	None,
}

public enum LabelShowDebugType
{
    Chain_Time,
    Infect_Props_Num
}

public enum SettlementEnumRole
{
	Player = 0,
	BattleAssiatntA = 1,
	BattleAssiatntB = 2,
	Count = 3,
}

public enum SettleItemManage
{
    Harvest,
    Stroage
}

namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    // if 'Forward' then goes towards the end value
    // if 'Reverse' then goes towards the beginning value
    // if 'Toggle' then 'Forward' or 'Reverse' valie is determined automatically,
    // based on where the target currently is.
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    // What to do if the target and target animation have been disabled.
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }

    // Action to take after the animation tween has finished.
    public enum DisableCondition
    {
        /// <summary>
        /// The signs mirror Direction: -1 goes with Reverse, 1 with Forward, and 0 means no
        /// disabling after either.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
