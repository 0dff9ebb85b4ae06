/*
 * Decodes a block ID byte followed by a player ID int, the same layout as
 * PlayerEnterExploreItemBlockResponse.
 */
using UnityEngine;

class PlayerLeaveExploreItemBlockResponse : Response
{
    private byte mBlockID;
    private int mPlayerID;
    public PlayerLeaveExploreItemBlockResponse()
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
