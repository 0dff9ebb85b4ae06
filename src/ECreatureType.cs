/// <summary>
/// Creature kinds with explicit codes: ordinary kinds run 0–29, SURVIVAL_ kinds 30–34, and PLAYER
/// and CREATURE_NONE sit at 254 and 255.
/// </summary>
public enum ECreatureType
{
        /// <summary>
        /// Many kinds come in _ZOMBIE/_ENEMY pairs on adjacent codes, such as SOLDIER_ZOMBIE 0 and
        /// SOLDIER_ENEMY 1.
        /// </summary>
        SOLDIER_ZOMBIE = 0,
        SOLDIER_ENEMY  = 1,
        WARRIOR_ZOMBIE = 2,
        WARRIOR_ENEMY  = 3,
        SLAYER_ZOMBIE  = 4,
        SLAYER_ENEMY   = 5,
        ZEALOT_ZOMBIE  = 6,
        ARCHER_ZOMBIE  = 7,
        ARCHER_ENEMY   = 8,
        RIFLEMAN_ZOMBIE= 9,
        RIFLEMAN_ENENMY= 10,
        JAVELINEER_ZOMBIE = 11,
        JAVELINEER_ENEMY  = 12,
        POISONSAC_ZOMBIE  = 13,
        FIREMAGE_ZOMBIE = 14,
        FIREMAGE_ENEMY    = 15,
        ICEMAGE_ZOMBIE  = 16,
        ICEMAGE_ENEMY     = 17,
        PRIEST_ZOMBIE   = 18,
        PRIEST_ENEMY      = 19,
        LICH_ZOMBIE     = 20,
        KNIGHT          = 21,
        STONE_GIANT     = 22,
        AIR_ELEMENTAL   = 23,
        DRAGON          = 24,
        ARCHMAGE        = 25,
        SMALL_ELEMENT_STONE = 26,
        SMALL_ELEMENT_AIR   = 27,
        SMALL_ELEMENT_DARK  = 28,
		DEMOLISHER      = 29,
		//生存
		SURVIVAL_KNIGHT = 30,
        SURVIVAL_STONE_GIANT = 31,
        SURVIVAL_AIR_ELEMENTAL = 32,
        SURVIVAL_DRAGON = 33,
        SURVIVAL_ARCHMAGE = 34,


		/// <summary>
		/// Values 35–253 are unused, and every value here fits in a byte (0–255).
		/// </summary>
		PLAYER          = 254,
        CREATURE_NONE   = 255
}
