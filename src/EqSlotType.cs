/// <summary>
/// Equipment slot identifiers numbered 0–3, with EqSlotWeapon first.
/// </summary>
public enum EqSlotType
{
	EqSlotWeapon,
	EqSlotAccessoriesLeft,
	EqSlotAccessoriesRight,
	EqSlotHat
}
