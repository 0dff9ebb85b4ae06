/*
 * Answers a server query about a spawn point by echoing its point ID, enemy flag and enemy ID back
 * in an UploadEnemyInPointRequest.
 */
using UnityEngine;

class RequireEnemyInPointResponse : Response
{
    private byte mPointID;
    private byte mEnemyID;
    private bool mOneEnemy;
    public RequireEnemyInPointResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        mPointID = buffer.ReadByte();
        mOneEnemy = buffer.ReadBool();
        // With the flag false, no enemy byte is read, and mEnemyID, 0 on a fresh instance, is
        // still sent.
        if (mOneEnemy)
            mEnemyID = buffer.ReadByte();
      

    }
    public override void ProcessLogic()
    {
        UploadEnemyInPointRequest quest = new UploadEnemyInPointRequest(mPointID, mOneEnemy, mEnemyID);
        GameApp.GetInstance().GetNetworkManager().SendRequest(quest);


    }
}
