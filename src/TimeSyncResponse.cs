/// <summary>
/// Answer to TimeSyncRequest: int the request's send time. The round trip is the ping, and the
/// clock counts as synchronised again.
/// </summary>
public class TimeSyncResponse : Response
{
	protected int mSendTime;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mSendTime = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		TimeManager.GetInstance().Ping = TimeManager.GetInstance().NetworkTime - mSendTime;
		TimeManager.GetInstance().ResyncClock();
	}

	public override void ProcessRobotLogic(Robot robot)
	{
		robot.timeMgr.Ping = robot.timeMgr.NetworkTime - mSendTime;
		robot.timeMgr.ResyncClock();
	}
}
