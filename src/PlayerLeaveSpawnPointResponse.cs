/*
 * Decodes a point ID byte followed by a player ID; unlike the entry message there is no enemy flag
 * or enemy byte.
 */
using UnityEngine;

class PlayerLeaveSpawnPointResponse : Response
{
    
    private byte mPointID;
    private int mPlayerID;
    public PlayerLeaveSpawnPointResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mPointID = buffer.ReadByte();
        mPlayerID = buffer.ReadInt();
    }

    public override void ProcessLogic()
    {

    }
}
