/*
 * Decodes a speed-down message in this order: point and enemy IDs as bytes, then skill ID and
 * duration as shorts, then the rate as a byte; ProcessLogic does nothing with them.
 */
using UnityEngine;

class EnemySpeedDownResponse : Response
{
	protected byte mPointID;
	protected byte mEnemyID;
	protected short mSpeedDownSkillID;
	protected short mDuration;
	protected byte mSpeedDownRate;
	public EnemySpeedDownResponse() { }

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		mPointID = bb.ReadByte();
		mEnemyID = bb.ReadByte();

		mSpeedDownSkillID = bb.ReadShort();
		mDuration = bb.ReadShort();
		mSpeedDownRate = bb.ReadByte();
	}

	public override void ProcessLogic()
	{
	}
}
