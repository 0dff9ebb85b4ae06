/*
 * Builds request 215 from public fields the caller sets after construction: channel id, damage
 * type byte, direction and target position.
 */
using UnityEngine;

public class ThrowBombRequest : Request
{
	public int channelId;

	public byte DamageType;
	public Vector3 Direction;
	public Vector3 TargetPosition;

	public ThrowBombRequest()
	{
		requestID = 215;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(29);

		bb.AddInt(channelId);
		bb.AddByte(this.DamageType);
		bb.AddVector3(Direction);
		bb.AddVector3(TargetPosition);

		return bb.GetBytes();
	}
}
