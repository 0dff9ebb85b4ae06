/*
 * Reads a single point ID byte from the message into mPointID.
 */
using UnityEngine;

class QuestPointDoesntExistResponse : Response
{
    private byte mPointID;
    public QuestPointDoesntExistResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);

        mPointID = buffer.ReadByte();

    }
    public override void ProcessLogic()
    {
    }
}
