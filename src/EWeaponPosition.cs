using UnityEngine;

/// <summary>
/// NONE is 0, meaning no weapon is held.
/// </summary>
public enum EWeaponPosition
{
	NONE,
	LEFT, // 武器在角色的左手.
	RIGHT, // 武器在角色的右手.
	TWO_HANDS, // 武器在角色的两只手拿.
}
