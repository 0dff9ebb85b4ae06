/// <summary>
/// The players of the joined room: byte count, then each PlayerInfo.
/// </summary>
public class GetPlayerListResponse : Response
{
	protected PlayerInfo[] mPlayerInfos;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mPlayerInfos = new PlayerInfo[bb.ReadByte()];
		for (int i = 0; i < mPlayerInfos.Length; i++)
		{
			mPlayerInfos[i] = PlayerInfo.CreateFrom(bb);
		}
	}

	public override void ProcessLogic()
	{
		if (UIPlayerList.sInstance != null)
		{
			UIPlayerList.sInstance.RefreshPlayerList(mPlayerInfos);
		}
	}

	public override void ProcessRobotLogic(Robot robot)
	{
		robot.joinedPlayer = mPlayerInfos.Length;
	}
}
