/*
 * Reads a player id and an extra shield amount as two ints; ProcessLogic applies neither.
 */
using UnityEngine;

public class CreateExtraShieldResponse : Response
{
    protected int playerID;
    protected int m_extrashield;

	public CreateExtraShieldResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);

        playerID = bb.ReadInt();
        m_extrashield = bb.ReadInt();
	}

	public override void ProcessLogic()
	{
	}
}
