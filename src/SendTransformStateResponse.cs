/// <summary>
/// Another player's SendTransformStateRequest, relayed as it was sent: int player id, int time,
/// byte mask (1 player, 2 assistant slot 0, 4 slot 1), then one UnitTransformState per set bit.
/// </summary>
public class SendTransformStateResponse : Response
{
	protected int mPlayerId;
	protected int mTimeStamp;
	protected byte mBitMask;
	protected UnitTransformState[] mStates = new UnitTransformState[3];

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mPlayerId = bb.ReadInt();
		mTimeStamp = bb.ReadInt();
		mBitMask = bb.ReadByte();
		for (int i = 0; i < 3; i++)
		{
			if ((mBitMask & (1 << i)) != 0)
			{
				mStates[i].x = bb.ReadShort();
				mStates[i].y = bb.ReadShort();
				mStates[i].z = bb.ReadShort();
				mStates[i].angleY = bb.ReadShort();
				mStates[i].stateId = bb.ReadByte();
			}
		}
	}

	public override void ProcessLogic()
	{
		RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(mPlayerId);
		if (player == null)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			GameUnit unit = (i == 0) ? (GameUnit)player : player.GetAssistant(i - 1);
			if ((mBitMask & (1 << i)) != 0 && unit != null)
			{
				unit.UpdateTransform(mStates[i].GetPosition(), mStates[i].GetAngleY(), mTimeStamp, mStates[i].stateId);
			}
		}
	}
}
