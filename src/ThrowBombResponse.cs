using UnityEngine;

/// <summary>
/// Another player's ThrowBombRequest, relayed as it was sent: int thrower, byte damage type,
/// Vector3 direction, Vector3 target. The bomb is shown leaving the thrower.
/// </summary>
public class ThrowBombResponse : Response
{
	protected int mChannelId;
	protected byte mDamageType;
	protected Vector3 mDirection;
	protected Vector3 mTargetPosition;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mChannelId = bb.ReadInt();
		mDamageType = bb.ReadByte();
		mDirection = bb.ReadVector3();
		mTargetPosition = bb.ReadVector3();
	}

	public override void ProcessLogic()
	{
		RemotePlayer thrower = GameWorld.GetInstance().GetRemotePlayerByUserID(mChannelId);
		if (thrower != null)
		{
			BombSlotManager.sInstance.MakeThrowBomb(false, thrower.GetPosition(), mTargetPosition, mDamageType,
				OnlineParameters.sInstance.BombExplodeDuration, mDirection);
		}
	}
}
