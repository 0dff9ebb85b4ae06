/*
 * Builds request 130 carrying match statistics as an 18-byte body: kills, deaths and assists as
 * shorts, then score, bonus and cash rewards as ints, in that order.
 */
using UnityEngine;

public class VSUploadStatisticsRequest : Request
{
	protected short kills;
	protected short death;
	protected short assist;
	protected int score;
	protected int bonus;
	protected int cashRewards;
	
	public VSUploadStatisticsRequest(short k, short d, short a, int s, int b, int c)
	{
		requestID = 130;
		kills = k;
		death = d;
		assist = a;
		score = s;
		bonus = b;
		cashRewards = c;
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(18);
		buffer.AddShort(kills);
		buffer.AddShort(death);
		buffer.AddShort(assist);
		buffer.AddInt(score);
		buffer.AddInt(bonus);
		buffer.AddInt(cashRewards);
		return buffer.GetBytes();
	}
}
