/// <summary>
/// Has no access modifier, so this enum is internal to its assembly; its four states take values
/// 0–3.
/// </summary>
enum EFloatingIslandState
{
	NORMAL,
	WAITING,
	BLENGING,
	CUTTING,
}
