/*
 * Decodes a message holding a player ID int followed by a speed read as a short.
 */
using UnityEngine;

class PlayerOnKnockedResponse : Response
{
    
	
	
	private int playerID;
    private short speed;

    public PlayerOnKnockedResponse()
	{
		
	}

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerID = buffer.ReadInt();
        speed = buffer.ReadShort();
    }

	public override void ProcessLogic()
	{
	}
}
