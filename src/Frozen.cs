/// <summary>
/// What HitToFrozenRequest inflicts; the value is the state byte HitToFrozenResponse reads.
/// </summary>
public enum Frozen
{
	HIT = 0,
	HYPNOTIZE = 1,
}
