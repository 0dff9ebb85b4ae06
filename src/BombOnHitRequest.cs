using UnityEngine;

/// <summary>
/// Layout as BombOnHitResponse reads it: the bomb uid, then the force in tenths.
/// </summary>
public class BombOnHitRequest : Request
{
	protected byte mUid;
	protected Vector3 mForce;

	public BombOnHitRequest(byte uid, Vector3 force)
	{
		requestID = (short)ENetworkCommand.PC_BombOnHit;
		mUid = uid;
		mForce = force;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(7);
		bb.AddByte(mUid);
		bb.AddShort((short)(mForce.x * 10f));
		bb.AddShort((short)(mForce.y * 10f));
		bb.AddShort((short)(mForce.z * 10f));
		return bb.GetBytes();
	}
}
