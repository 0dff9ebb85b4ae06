/// <summary>
/// Lookup tables of shared constants: numeric layer indices, all within 0 to 31, the range Unity
/// allows for layers, plus asset paths, tag names and an object-name prefix. Every field is public
/// static and not readonly, so any code can reassign one at runtime and every later reader sees the
/// new value.
/// </summary>
public class PhysicsLayer
{
	public static int DEFAULT = 0;
	public static int UI = 8;
	public static int PLAYER_WEAPON = 9;
	public static int ENEMY_WEAPON = 10;
	public static int PLAYER = 11;
	public static int ASSISTANT = 12;
	public static int ASSISTANT_COLLIDER = 13;
	public static int ENEMY = 14;
	public static int ENEMY_COLLIDER = 15;
	public static int JUST_FLOOR = 16;
	public static int ITEM = 17;
	public static int FLOOR = 18;
	public static int WALL = 19;
	public static int HITWALLBULLET = 20;
	public static int SkillHitDetection = 25;
	public static int Fog = 27;
	public static int TUTORIAL = 29;
	public static int NO_COLLIDE = 31;
}

/// <summary>
/// Each value is a slash-separated relative asset path; renaming or moving an asset folder means
/// updating the matching string here.
/// </summary>
public class PrefabName
{
	public static string LOOT_VENUS = "Loot/Venus";

	public static string LOOT_SUMMON_STONE = "Loot/SummonStone";
	
	public static string LOOT_BOMB_HALT = "Loot/bomb_halt";
	
	public static string LOOT_BOMB_POISON = "Loot/bomb_poison";
	
	public static string LOOT_BOMB_SLOW = "Loot/bomb_slow";
	
	public static string LOOT_BOMB_STUN = "Loot/bomb_stun";

	public static string SPRAY_BULLET = "Entity/SprayBullet";

	public static string VFX_ZOMPREIST_SHIELD = "ZB_effect/vfx_zomfiremega_fireshield";	
	public static string VFX_FIRESHIELD_EXPLOSION = "ZB_effect/vfx_zomfiremega_firering";

	public static string PRE_CAST_SKILL_VFX = "ZB_effect/ZB_MagicReady_001";
	
	public static string RemotePlayer = "Character/RemotePlayer";
 	public static string OnlinePlayer = "Character/OnlinePlayer";
	
	public static string NormalPlayer = "Character/Player_new";
}

/// <summary>
/// Unity compares tags by exact string, so these must match the project's tag list, including case.
/// </summary>
public class TagName
{
	public static string RESPAWN = "Respawn";
	public static string PLAYER = "Player";
}

public class ObjectNamePrefix
{
	/// <summary>
	/// The trailing "SP_" leaves the name incomplete; a suffix has to be appended to form a full
	/// object path under the PlayerSpawnPoints parent.
	/// </summary>
	public static string PLAYER_SPAWN_POINT_FULL_PATH = "PlayerSpawnPoints/SP_";
}
