/*
 * Builds request 133, which carries no body; GetBody returns an empty buffer.
 */
using UnityEngine;

public class SendVSTimeRequest : Request
{
	public SendVSTimeRequest()
	{
		requestID = 133;
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(0);
		return buffer.GetBytes();
	}
	
}
