/*
 * Decodes a message in which a block ID byte comes first and a player ID int follows it.
 */
using UnityEngine;

class PlayerEnterExploreItemBlockResponse : Response
{
    private byte mBlockID;
    private int mPlayerID;
    public PlayerEnterExploreItemBlockResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mBlockID = buffer.ReadByte();
        mPlayerID = buffer.ReadInt();
    }
    public override void ProcessLogic()
    {

    }
}
