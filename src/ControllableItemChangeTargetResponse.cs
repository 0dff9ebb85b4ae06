/*
 * Parses a four-byte target change for a controllable item: item type, item id, point id and enemy
 * id, one byte each in that order; ProcessLogic does nothing.
 */
using UnityEngine;

class ControllableItemChangeTargetResponse : Response
{
    protected EControllableType mType;
    protected byte mId;
    protected byte mPointId;
    protected byte mEnemyId;

    public ControllableItemChangeTargetResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);

        mType = (EControllableType)bb.ReadByte();
        mId = bb.ReadByte();
        mPointId = bb.ReadByte();
        mEnemyId = bb.ReadByte();
    }

    public override void ProcessLogic()
    {
    }
}
