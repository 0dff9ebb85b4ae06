/// <summary>
/// Equipment rules of the menus. Each zombie class owns a block of weapon types (see
/// ZombieDragDropSurface.IsWeaponMatch): soldier 0-9, slayer 10-19, zealot 20-29, archer 30-39,
/// rifleman 40-49, poisonsac 50-59, firemage 60-69, priest 70-79, lich 80-199.
/// </summary>
public class ZombieUITool
{
    static readonly ECreatureType[] sWeaponOwners =
    {
        ECreatureType.SOLDIER_ZOMBIE, ECreatureType.SLAYER_ZOMBIE, ECreatureType.ZEALOT_ZOMBIE,
        ECreatureType.ARCHER_ZOMBIE, ECreatureType.RIFLEMAN_ZOMBIE, ECreatureType.POISONSAC_ZOMBIE,
        ECreatureType.FIREMAGE_ZOMBIE, ECreatureType.PRIEST_ZOMBIE, ECreatureType.LICH_ZOMBIE,
    };

    /// <summary>
    /// The localization key (the creature type's name) of the class that can wield the weapon.
    /// </summary>
    public static string ECreatureTypeOfWeapon(EqType weapon)
    {
        return sWeaponOwners[System.Math.Min((int)weapon / 10, sWeaponOwners.Length - 1)].ToString();
    }

    /// <summary>
    /// Accessories and hats carry no class restriction: every companion and the player may wear any.
    /// </summary>
    public static bool IsAccessMatch(EqType accessory, ECreatureType type)
    {
        return GameWorld.IsAccessory(accessory) || GameWorld.IsHat(accessory);
    }
}
