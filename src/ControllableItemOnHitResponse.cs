/*
 * Parses a hit on a controllable item: a type byte and an id byte, then hp and shield as ints, ten
 * bytes in all; ProcessLogic does nothing.
 */
using UnityEngine;

class ControllableItemOnHitResponse : Response
{
    protected EControllableType mType;
    protected byte mId;
    protected int mHp;
    protected int mShield;

    public ControllableItemOnHitResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);

        mType = (EControllableType)bb.ReadByte();
        mId = bb.ReadByte();
        mHp = bb.ReadInt();
        mShield = bb.ReadInt();
    }

    public override void ProcessLogic()
    {
    }
}
