using UnityEngine;

public class UploadEnemyInPointRequest : Request
{
    private byte mPointID;
    private bool mOneEnemy;
    private byte mEnemyID;

    /// <summary>
    /// Holds a point ID, a single-enemy flag and an enemy ID.
    /// </summary>
    public UploadEnemyInPointRequest(byte pointID, bool oneEnemy, byte enemyID)
    {
        requestID = 137;

        mPointID = pointID;
        mOneEnemy = oneEnemy;
        mEnemyID = enemyID;
    }

    public override byte[] GetBody()
    {
        // Laid out as RequireEnemyInPointResponse reads it: the enemy id follows only for one enemy.
        BytesBuffer bb = new BytesBuffer(3);
        bb.AddByte(mPointID);
        bb.AddBool(mOneEnemy);
        if (mOneEnemy)
            bb.AddByte(mEnemyID);
        return bb.GetBytes();
    }
}
