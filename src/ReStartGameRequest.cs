/*
 * Sends GC_RestartGame with an empty body, so only the header goes out.
 */
using UnityEngine;

public class ReStartGameRequest : Request
{
	public ReStartGameRequest()
	{
		requestID	= (short)ENetworkCommand.GC_RestartGame;
	}
	
	public override byte[] GetBody()
	{	
		BytesBuffer buf = new BytesBuffer(0);
		
		return buf.GetBytes();
	}
}
