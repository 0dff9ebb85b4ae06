/// <summary>
/// Clock sync: int the network time of the clock that sends it (the client's or a robot's),
/// which the server echoes back in TimeSyncResponse.
/// </summary>
public class TimeSyncRequest : Request
{
	protected int mSendTime;

	public TimeSyncRequest(TimeManager clock)
	{
		requestID = (short)ENetworkCommand.GC_TimeSync;
		mSendTime = clock.NetworkTime;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(4);
		bb.AddInt(mSendTime);
		return bb.GetBytes();
	}
}
