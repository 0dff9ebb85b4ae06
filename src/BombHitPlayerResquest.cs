using UnityEngine;

/// <summary>
/// A bomb's hit: the same message as a player's hit, answered by BombHitPlayerResponse.
/// </summary>
public class BombHitPlayerResquest : PlayerHitPlayerRequest
{
	public BombHitPlayerResquest(GameUnit hitter, GameUnit victim, short damage, byte nextStateId, bool isMoved, Vector3 newPosition, DamageProperty dp)
		: base(hitter, victim, damage, nextStateId, isMoved, newPosition, dp)
	{
		requestID = (short)ENetworkCommand.PC_BombHitPlayer;
	}
}
