/*
 * Builds request 128, which carries an empty body.
 */
using UnityEngine;

public class VSGameEndRequest : Request
{
	public VSGameEndRequest()
	{
		requestID = 128;
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(0);
		return buffer.GetBytes();
	}
}
