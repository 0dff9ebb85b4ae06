/*
 * Decodes a spawn-point message whose length depends on a leading bool flag.
 */
using UnityEngine;

class PlayerEnterSpawnPointResponse : Response
{
    private bool mOneEnemy;
    private byte mPointID;
    private byte mEnemyID;
    private int mPlayerID;
    public PlayerEnterSpawnPointResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mOneEnemy = buffer.ReadBool();


        mPointID = buffer.ReadByte();
        // An enemy byte is on the wire only when the flag is true; with false, the player ID
        // directly follows the point byte.
        if (this.mOneEnemy)
            mEnemyID = buffer.ReadByte();
        mPlayerID = buffer.ReadInt();
    }

    public override void ProcessLogic()
    {

    }
}
