/*
 * Builds request 191, whose body is just the quest id as one two-byte short.
 */
using UnityEngine;

public class UpdateExploreItemBlockRequest : Request
{
	private short mQuestID;

	public UpdateExploreItemBlockRequest(short questID)
	{
		requestID = 191;
		mQuestID = questID;
	}
	
	public override byte[] GetBody()
	{
		BytesBuffer buffer = new BytesBuffer(2);
		buffer.AddShort(mQuestID);
		return buffer.GetBytes();
	}
}
