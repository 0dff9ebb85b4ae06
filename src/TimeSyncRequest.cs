/// <summary>
/// Clock sync: int this client's network time, which the server echoes back in TimeSyncResponse.
/// </summary>
public class TimeSyncRequest : Request
{
	protected int mSendTime;

	public TimeSyncRequest()
	{
		requestID = (short)ENetworkCommand.GC_TimeSync;
		mSendTime = TimeManager.GetInstance().NetworkTime;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddInt(mSendTime);
		return bb.GetBytes();
	}
}
