using UnityEngine;

/// <summary>
/// Venus thrown by a player (ThrowVenusRequest), with the uids the server gave them: int owner id,
/// short x, y, z (tenths), int count, then per venus int uid and short velocity x, y (tenths).
/// </summary>
public class ThrowVenusResponse : Response
{
	protected int mOwnerId;
	protected Vector3 mPosition;
	protected VenusItem[] mVenus;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mOwnerId = bb.ReadInt();
		mPosition = new Vector3(bb.ReadShort() * 0.1f, bb.ReadShort() * 0.1f, bb.ReadShort() * 0.1f);
		mVenus = new VenusItem[bb.ReadInt()];
		for (int i = 0; i < mVenus.Length; i++)
		{
			int uid = bb.ReadInt();
			mVenus[i] = new VenusItem(uid, 1, new Vector2(bb.ReadShort() * 0.1f, bb.ReadShort() * 0.1f));
		}
	}

	public override void ProcessLogic()
	{
		foreach (VenusItem venus in mVenus)
		{
			LootManager.GetInstance().SpwanVenus(mPosition).Set(mOwnerId, venus.uid, venus.value, venus.velocity);
		}
	}
}
