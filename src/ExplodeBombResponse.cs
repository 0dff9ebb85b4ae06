/*
 * Reads a single int ID for a bomb-explosion message; ProcessLogic takes no action on it.
 */
using UnityEngine;

public class ExplodeBombResponse : Response
{
    protected int mUId;

    public ExplodeBombResponse() { }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);
        mUId = bb.ReadInt();
    }
    public override void ProcessLogic()
    {
    }
}
