/*
 * Builds request 203, an eight-byte description of bomb spawning: total count and per-wave count
 * as bytes, then minimum interval, maximum interval and life as shorts.
 */
using UnityEngine;

public class UploadBombInfoRequest : Request
{
	protected byte mTotalBombNum;
	protected byte mNumInOneWave;
	protected short mMinIntervalCreateBomb;
	protected short mMaxIntervalCreateBomb;
	protected short mBombLifeInterval;

	public UploadBombInfoRequest(int totalBombNum, 
	                             int numInOneWave, 
	                             int minInterval, 
	                             int maxInterval, 
	                             int lifeInterval)									
	{
		requestID = 203;

		mTotalBombNum = (byte)totalBombNum;
		// The per-wave count is capped at the total, so 5 per wave with 3 in total sends 3.
		mNumInOneWave = (byte)(numInOneWave >= totalBombNum ? totalBombNum : numInOneWave);
		mMinIntervalCreateBomb = (short)minInterval;
		mMaxIntervalCreateBomb = (short)maxInterval;
		mBombLifeInterval = (short)lifeInterval; 
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(1 + 1 + 2 + 2 + 2);

		bb.AddByte(mTotalBombNum);
		bb.AddByte(mNumInOneWave);
		bb.AddShort(mMinIntervalCreateBomb);
		bb.AddShort(mMaxIntervalCreateBomb);
		bb.AddShort(mBombLifeInterval);

		return bb.GetBytes();
	}
}
