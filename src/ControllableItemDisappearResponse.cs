/*
 * Parses a controllable item's disappearance as two bytes, its type then its id; ProcessLogic
 * takes no action.
 */
using UnityEngine;

class ControllableItemDisappearResponse : Response
{
    protected EControllableType mType;
    protected byte mId;

    public ControllableItemDisappearResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);

        mType = (EControllableType)bb.ReadByte();
        mId = bb.ReadByte();
    }

    public override void ProcessLogic()
    {
    }
}
