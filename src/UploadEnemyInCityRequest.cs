/*
 * Serializes a scene, point and enemy tree into one request body: each level writes a one-byte
 * count, then per scene its id and point count, per point its id and enemy count, and per enemy
 * its fields. EnemyStatus, PointStatus and SceneStatus are plain containers for that tree.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyStatus
{
	public byte mEnemyID;
	public int mUniqueID;
	public EnemyType mEnemyType;
	public byte mEnemyLevel;
	public bool mIsElite;
	public int mHp;
	public int mShield;
	public short mSpeedRate;
	public Vector3 mSpawnPosition;
}

public class PointStatus
{
	public byte mPointID;
	public List<EnemyStatus> mEnemyStatusList = new List<EnemyStatus>();
}

public class SceneStatus
{
	public byte mSceneID;
	public List<PointStatus> mPointStatusList = new List<PointStatus>();
}

public class UploadEnemyInCityRequest : Request
{
	private int mBufferLength;
	private List<SceneStatus> mSceneStatusList = new List<SceneStatus>();

	public UploadEnemyInCityRequest()
	{
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(mBufferLength);

		// Counts are cast to byte, so each list is counted correctly only up to 255 entries.
		bb.AddByte((byte)mSceneStatusList.Count);
		foreach (SceneStatus sceneStatus in mSceneStatusList)
		{
			bb.AddByte(sceneStatus.mSceneID);
			bb.AddByte((byte)sceneStatus.mPointStatusList.Count);
			foreach (PointStatus pointStatus in sceneStatus.mPointStatusList)
			{
				bb.AddByte(pointStatus.mPointID);
				bb.AddByte((byte)pointStatus.mEnemyStatusList.Count);
				foreach (EnemyStatus enemyStatus in pointStatus.mEnemyStatusList)
				{
					// Speed rate and spawn position are held in EnemyStatus but are not written to
					// the body.
					bb.AddByte(enemyStatus.mEnemyID);
					bb.AddInt(enemyStatus.mUniqueID);
					bb.AddByte((byte)enemyStatus.mEnemyType);
					bb.AddByte(enemyStatus.mEnemyLevel);
					bb.AddBool(enemyStatus.mIsElite);
					bb.AddInt(enemyStatus.mHp);
					bb.AddInt(enemyStatus.mShield);
				}
			}
		}

		return bb.GetBytes();
	}
}
