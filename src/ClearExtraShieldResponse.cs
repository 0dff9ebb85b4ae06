/*
 * Reads a player id as one int from the message; ProcessLogic takes no action.
 */
using UnityEngine;

public class ClearExtraShieldResponse : Response
{
    protected int playerID;

	public ClearExtraShieldResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);

        playerID = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
	}
}
