// Names of the bones and nodes in the character models that colliders and effects attach to.
public class BoneName
{
    /// <summary>
    /// Each value repeats its constant's name letter for letter. Because these are const, their
    /// values are compiled into every caller, so after a value changes the code that uses it must
    /// be rebuilt.
    /// </summary>
    public const string AirElementalFist = "AirElementalFist";
    public const string AirElementalRecover = "AirElementalRecover";
    public const string ArcherLeftHand = "ArcherLeftHand";
    public const string ArchmageLightingRay = "ArchmageLightingRay";
    public const string ArchmageRecover = "ArchmageRecover";
    public const string DragonBossHead = "DragonBossHead";
    public const string DragonFlame = "DragonFlame";
    public const string DragonHead = "DragonHead";
    public const string DragonMouth = "DragonMouth";
    public const string DragonMouth2 = "DragonMouth2";
    public const string DragonRecover = "DragonRecover";
    public const string EnemyHead = "EnemyHead";
    public const string JavelineerSpear = "JavelineerSpear";
    public const string KnightRecover = "KnightRecover";
    public const string KnightSword = "KnightSword";
    public const string KnightSwordRoot = "KnightSwordRoot";
    public const string SlayerBlastCollider = "SlayerBlastCollider";
    public const string SlayerSword = "SlayerSword";
    public const string SmallElementAirRushCollider = "SmallElementAirRushCollider";
    public const string SmallElementFist = "SmallElementFist";
    public const string SmallEnemyHead = "SmallEnemyHead";
    public const string SoldierShield = "SoldierShield";
    public const string SoldierSword = "SoldierSword";
    public const string StoneGiantFist = "StoneGiantFist";
    public const string StoneGiantRecover = "StoneGiantRecover";
    /// <summary>
    /// The compiler rejects a repeated constant name but not a repeated value. Keeping the list
    /// sorted makes a second entry with the same string easier to spot.
    /// </summary>
    public const string StoneObject = "StoneObject";
}
