/*
 * Reads a position index, a damage type and a timer count, then has the bomb slot manager, when
 * one exists, create a bomb at that index.
 */
using UnityEngine;

public class MakeBombResponse : Response
{
    protected int mPosIndex;
    protected byte mDamageType;
    protected byte mTimerCount;

    public MakeBombResponse() { }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);
        //  index == pos == slotid
        mPosIndex = bb.ReadInt();
        mDamageType = bb.ReadByte();  //1 == bullet   2 == star
        mTimerCount = bb.ReadByte();
    }
    public override void ProcessLogic()
    {
        if (BombSlotManager.sInstance != null)
        {
            // The single received index fills both the first and the second parameter.
            BombSlotManager.sInstance.MakeBomb(mPosIndex, mPosIndex, mDamageType, mTimerCount);
        }
    }
}
