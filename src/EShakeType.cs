/// <summary>
/// Shake kinds with explicit codes; NONE is -1, so the real kinds start at 0.
/// </summary>
public enum EShakeType
{
	NONE = -1,
	NORMAL = 0,
	FLAOTING = 1,
	SKILL = 2,
}
