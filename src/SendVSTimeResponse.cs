/// <summary>
/// Answer to SendVSTimeRequest: int seconds left in the match.
/// </summary>
public class SendVSTimeResponse : Response
{
	protected int mLeftTime;

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mLeftTime = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
		if (UIMultiplayerPanel.sInstance != null)
		{
			UIMultiplayerPanel.sInstance.matchTimer.Show(mLeftTime);
		}
	}
}
