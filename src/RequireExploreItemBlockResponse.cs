/*
 * Reads a block ID byte from the message, and ProcessLogic only logs it.
 */
using UnityEngine;

class RequireExploreItemBlockResponse : Response
{
    private byte mBlockID;
    public RequireExploreItemBlockResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mBlockID = buffer.ReadByte();

    }
    public override void ProcessLogic()
    {
        Debug.Log("RequireExploreItemBlockResponse: " + mBlockID);


    }
}
