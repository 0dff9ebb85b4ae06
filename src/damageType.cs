/// <summary>
/// Damage kinds numbered 0–4, with Damage_Halt at 0 as the default value.
/// </summary>
public enum DamageType
{
	Damage_Halt,
	Damage_Poision,
	Damage_SlowMove,
	Damage_Stun,
	Damage_Continue,
}
