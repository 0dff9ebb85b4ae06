/*
 * Builds request 198, whose two-byte body is the signed short amount given to the constructor.
 */
using UnityEngine;

public class SendVenusNumRequest : Request
{
	protected short mIncreaseNum;
	
	public SendVenusNumRequest(short increaseNum)
	{
		requestID = 198;
		
		mIncreaseNum = increaseNum;
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(2);
		
		bb.AddShort(mIncreaseNum);

		return bb.GetBytes();
	}
}
