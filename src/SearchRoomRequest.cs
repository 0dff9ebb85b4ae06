/// <summary>
/// Asks for the rooms whose name contains the text. The answer is a GetRoomListResponse.
/// </summary>
public class SearchRoomRequest : Request
{
	protected string mText;

	public SearchRoomRequest(string text)
	{
		requestID = (short)ENetworkCommand.GC_SearchRoom;
		mText = text;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(BytesBuffer.GetStringByteLength(mText));
		bb.AddString(mText);
		return bb.GetBytes();
	}
}
