/// <summary>
/// Hit actions numbered 0–3, with Disappear at 0 as the default.
/// </summary>
public enum EHitAction
{
	Disappear,
	Remain,
	Explosion,
	ExplosionAndStay,
}
