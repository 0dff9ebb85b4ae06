/*
 * Maps creature and equipment enum values to resource path strings, held in tables that the
 * private constructor fills once for a single static instance. Get(ECreatureType) chooses between
 * the player's form array, the advanced table and the base table. Get(EqType) returns the stored
 * path, sometimes with a hand suffix or swapped for a shield path, and an empty string for
 * unmapped types. Only path strings come back; nothing here loads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResDatabase
{
	/// <summary>
	/// Base prefab path for each creature type; Get(ECreatureType) indexes it directly, so a type
	/// with no entry here throws KeyNotFoundException.
	/// </summary>
	private Dictionary<ECreatureType, string> mAllCharacterRes=new Dictionary<ECreatureType, string>();
    /// <summary>
    /// Alternative paths used only when Get is asked for an advanced creature; types absent here
    /// fall back to mAllCharacterRes.
    /// </summary>
    private Dictionary<ECreatureType, string> mAdvancedAssistantsPrefabs = new Dictionary<ECreatureType, string>();
    /// <summary>
    /// Player form paths chosen by skillModel; valid indices are 0 to 2.
    /// </summary>
    private string[] mPlayerAdvancePrefabs = new string[] { "Character/Player_spform1", "Character/Player_spform2", "Character/Player_spform3" };
    /// <summary>
    /// Path per equipment type; Get(EqType) checks ContainsKey first, so an unmapped type yields an
    /// empty string instead of an exception.
    /// </summary>
    private Dictionary<EqType, string> mAllWeaponRes=new Dictionary<EqType, string>();
	
	
	//##############################################################
	//									Singleton
	//##############################################################
	private ResDatabase()
	{
		Init();
	}
	
	/// <summary>
	/// Created by the static field initializer, so the tables are built before the first
	/// GetInstance call returns and are then shared by every caller.
	/// </summary>
	private static ResDatabase sInstance=new ResDatabase();

	//##############################################################
	//									Special Method :)
	//##############################################################
	private void Init()
	{
		// Dictionary.Add throws ArgumentException on a repeated key, so each type may be listed
		// only once per table.
		mAllCharacterRes.Add(ECreatureType.SOLDIER_ZOMBIE, "Assistant/SoldierZombie");
		mAllCharacterRes.Add(ECreatureType.SOLDIER_ENEMY, "Enemy/Soldier");
		
		mAllCharacterRes.Add(ECreatureType.SLAYER_ZOMBIE, "Assistant/SlayerZombie");
		mAllCharacterRes.Add(ECreatureType.SLAYER_ENEMY, "Enemy/Slayer");
		
		mAllCharacterRes.Add(ECreatureType.ZEALOT_ZOMBIE, "Assistant/ZealotZombie");
		
		mAllCharacterRes.Add(ECreatureType.ARCHER_ZOMBIE, "Assistant/ArcherZombie");
		mAllCharacterRes.Add(ECreatureType.ARCHER_ENEMY, "Enemy/Archer");
	
		mAllCharacterRes.Add(ECreatureType.RIFLEMAN_ZOMBIE, "Assistant/RiflemanZombie");
		mAllCharacterRes.Add(ECreatureType.RIFLEMAN_ENENMY, "Enemy/Rifleman");
		
		mAllCharacterRes.Add(ECreatureType.JAVELINEER_ZOMBIE, "Assistant/JavelineerZombie");
		mAllCharacterRes.Add(ECreatureType.JAVELINEER_ENEMY, "Enemy/Javelineer");
		
		mAllCharacterRes.Add(ECreatureType.POISONSAC_ZOMBIE, "Assistant/PoisonsacZombie");
		
		mAllCharacterRes.Add(ECreatureType.FIREMAGE_ZOMBIE, "Assistant/FiremageZombie");
		mAllCharacterRes.Add(ECreatureType.FIREMAGE_ENEMY, "Enemy/Firemage");
		
		mAllCharacterRes.Add(ECreatureType.PRIEST_ZOMBIE, "Assistant/PriestZombie");
		mAllCharacterRes.Add(ECreatureType.PRIEST_ENEMY, "Enemy/Priest");
		
		mAllCharacterRes.Add(ECreatureType.LICH_ZOMBIE, "Assistant/LichZombie");
		
		mAllCharacterRes.Add(ECreatureType.KNIGHT, "Enemy/Knight");
		mAllCharacterRes.Add(ECreatureType.STONE_GIANT, "Enemy/StoneGiant");
		mAllCharacterRes.Add(ECreatureType.AIR_ELEMENTAL, "Enemy/AirElemental");
		mAllCharacterRes.Add(ECreatureType.DRAGON, "Enemy/Dragon");
		mAllCharacterRes.Add(ECreatureType.ARCHMAGE, "Enemy/Archmage");
		mAllCharacterRes.Add(ECreatureType.SMALL_ELEMENT_STONE, "Enemy/SmallEleStone");
		mAllCharacterRes.Add(ECreatureType.SMALL_ELEMENT_AIR, "Enemy/SmallEleAir");
		mAllCharacterRes.Add(ECreatureType.SMALL_ELEMENT_DARK, "Enemy/SmallEleDark");
		mAllCharacterRes.Add(ECreatureType.DEMOLISHER, "Enemy/Demolisher");

		// The player is listed here so Get can return this path when no form index is given.
		mAllCharacterRes.Add(ECreatureType.PLAYER, "Character/Player_new");
		
		mAllCharacterRes.Add(ECreatureType.SURVIVAL_KNIGHT, "Enemy/Knight_Survival");
		mAllCharacterRes.Add(ECreatureType.SURVIVAL_STONE_GIANT, "Enemy/StoneGiant_Survival");
		mAllCharacterRes.Add(ECreatureType.SURVIVAL_DRAGON, "Enemy/Dragon_Survival");
		mAllCharacterRes.Add(ECreatureType.SURVIVAL_AIR_ELEMENTAL, "Enemy/AirElemental_Survival");
		mAllCharacterRes.Add(ECreatureType.SURVIVAL_ARCHMAGE, "Enemy/Archmage_Survival");
        // Advanced Assistants Prefab
        mAdvancedAssistantsPrefabs.Add(ECreatureType.SOLDIER_ZOMBIE, "Assistant/SoldierAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.SLAYER_ZOMBIE, "Assistant/SlayerAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.ZEALOT_ZOMBIE, "Assistant/ZealotAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.ARCHER_ZOMBIE, "Assistant/ArcherAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.RIFLEMAN_ZOMBIE, "Assistant/RiflemanAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.POISONSAC_ZOMBIE, "Assistant/PoisonsacAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.FIREMAGE_ZOMBIE, "Assistant/FiremageAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.PRIEST_ZOMBIE, "Assistant/PriestAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.LICH_ZOMBIE, "Assistant/LichAdvancedZombie");
        mAdvancedAssistantsPrefabs.Add(ECreatureType.PLAYER, "Character/Player_new");

		
		//##############################################################
		//							Weapon/Equipment
		//##############################################################
		mAllWeaponRes.Add(EqType.SWORD_LV1,		"Shopitems/sword_lv1");
		mAllWeaponRes.Add(EqType.SWORD_LV2,		"Shopitems/sword_lv2");
		mAllWeaponRes.Add(EqType.SWORD_LV3,		"Shopitems/sword_lv3");
		mAllWeaponRes.Add(EqType.SWORD_LV4,		"Shopitems/sword_lv4");

		mAllWeaponRes.Add(EqType.BIG_SWORD_LV1,	"Shopitems/bigsword_lv1");
		mAllWeaponRes.Add(EqType.BIG_SWORD_LV2,	"Shopitems/bigsword_lv2");
		mAllWeaponRes.Add(EqType.BIG_SWORD_LV3,	"Shopitems/bigsword_lv3");
		mAllWeaponRes.Add(EqType.BIG_SWORD_LV4,	"Shopitems/bigsword_lv4");

		mAllWeaponRes.Add(EqType.BOW_LV1,		"Shopitems/bow_lv1");
		mAllWeaponRes.Add(EqType.BOW_LV2,		"Shopitems/bow_lv2");
		mAllWeaponRes.Add(EqType.BOW_LV3,		"Shopitems/bow_lv3");
		mAllWeaponRes.Add(EqType.BOW_LV4,		"Shopitems/bow_lv4");

		mAllWeaponRes.Add(EqType.GUN_LV1,		"Shopitems/gun_lv1");
		mAllWeaponRes.Add(EqType.GUN_LV2,		"Shopitems/gun_lv2");
		mAllWeaponRes.Add(EqType.GUN_LV3,		"Shopitems/gun_lv3");
		mAllWeaponRes.Add(EqType.GUN_LV4,		"Shopitems/gun_lv4");

		mAllWeaponRes.Add(EqType.WAND_LV1,		"Shopitems/wand_lv1");
		mAllWeaponRes.Add(EqType.WAND_LV2,		"Shopitems/wand_lv2");
		mAllWeaponRes.Add(EqType.WAND_LV3,		"Shopitems/wand_lv3");
		mAllWeaponRes.Add(EqType.WAND_LV4,		"Shopitems/wand_lv4");

		mAllWeaponRes.Add(EqType.BOOK_LV1,		"Shopitems/book_lv1");
		mAllWeaponRes.Add(EqType.BOOK_LV2,		"Shopitems/book_lv2");
		mAllWeaponRes.Add(EqType.BOOK_LV3,		"Shopitems/book_lv3");
		mAllWeaponRes.Add(EqType.BOOK_LV4,		"Shopitems/book_lv4");
		
		mAllWeaponRes.Add(EqType.FIST_LV1,		"Shopitems/fist_lv1_");
		mAllWeaponRes.Add(EqType.FIST_LV2,	    "Shopitems/fist_lv2_");
		mAllWeaponRes.Add(EqType.FIST_LV3,		"Shopitems/fist_lv3_");
		mAllWeaponRes.Add(EqType.FIST_LV4,		"Shopitems/fist_lv4_");
		
		mAllWeaponRes.Add(EqType.POISON_GUN_LV1,"Shopitems/poisongun_lv1");
		mAllWeaponRes.Add(EqType.POISON_GUN_LV2,"Shopitems/poisongun_lv2");
		mAllWeaponRes.Add(EqType.POISON_GUN_LV3,"Shopitems/poisongun_lv3");
		mAllWeaponRes.Add(EqType.POISON_GUN_LV4,"Shopitems/poisongun_lv4");
		
		mAllWeaponRes.Add(EqType.SKULL_LV1,		"Shopitems/skull_lv1");
		mAllWeaponRes.Add(EqType.SKULL_LV2,		"Shopitems/skull_lv2");
		mAllWeaponRes.Add(EqType.SKULL_LV3,		"Shopitems/skull_lv3");
		mAllWeaponRes.Add(EqType.SKULL_LV4,		"Shopitems/skull_lv4");

		

	}
	//##############################################################
	//									Public Method
	//##############################################################
	public static ResDatabase GetInstance()
	{
		return sInstance;
	}
	
	/// <summary>
	/// Example: Get(SOLDIER_ZOMBIE, isAdvance: true) returns the advanced soldier path, while
	/// Get(ARCHER_ENEMY, isAdvance: true) finds no advanced entry and returns Enemy/Archer;
	/// skillModel matters only for PLAYER.
	/// </summary>
	public string Get(ECreatureType type,int skillModel= -1, bool isAdvance = false)
	{
		if (type == ECreatureType.PLAYER)
		{
			// -1 is the default and means no form; any other value indexes mPlayerAdvancePrefabs
			// and must lie in 0..2.
			if (skillModel != -1)
				return mPlayerAdvancePrefabs[skillModel];
			else
				return mAllCharacterRes[type];
		}
		else if (type != ECreatureType.CREATURE_NONE)
		{
            if (isAdvance)
            {
                if (mAdvancedAssistantsPrefabs.ContainsKey(type))
                    return mAdvancedAssistantsPrefabs[type];
            }
			// Reached both for non-advanced requests and for advanced requests whose type has no
			// advanced entry.
			return mAllCharacterRes[type];
        }
        // Only CREATURE_NONE gets here; the caller receives null.
        UnityEngine.Debug.LogError("CreatureType is wrong.");
		return null;
	}

	/// <summary>
	/// position changes the result only for types whose numeric value is in 20..29 (side suffix) or
	/// in 0..9 (shield on the left).
	/// </summary>
	public string Get(EqType type, EWeaponPosition position = EWeaponPosition.NONE)
	{
		if(mAllWeaponRes.ContainsKey(type))
		{
			// Types numbered 20 to 29 get a side suffix: LEFT appends L and RIGHT appends R, so a
			// stored path p becomes pL or pR, while NONE keeps p.
			if ((int)type >= 20 && (int)type < 30)
			{
				if(position == EWeaponPosition.LEFT)
					return mAllWeaponRes[type]+ "L";
				else if(position == EWeaponPosition.RIGHT)
					return mAllWeaponRes[type]+ "R";
				else					
					return mAllWeaponRes[type];
			}
			// Types numbered 0 to 9 in the left position map to a shield path whose level is the
			// enum value plus one, so value 2 gives Shopitems/shield_lv3; that path does not come
			// from the table.
			if ((int)type >= 0 && (int)type < 10)
			{
                if (position == EWeaponPosition.LEFT)
                {
                   	int level = (int)type + 1;
					return "Shopitems/shield_lv"+level;
                }
				return mAllWeaponRes[type];
			}
			else
				return mAllWeaponRes[type];
		}
		// The empty string, not null, marks an unmapped equipment type.
		return string.Empty;
	}

}
