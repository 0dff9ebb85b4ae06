/*
 * Builds request 154 with a seven-byte body: the local channel id, read when GetBody runs rather
 * than at construction, then the quest id and the sub state.
 */
using UnityEngine;

public class UpdatePlayerAccQuestSubStateRequest : Request
{
    protected short m_questId;
    protected byte m_questSubState;

	public UpdatePlayerAccQuestSubStateRequest(short questId, byte questSubState)
	{
		requestID = 154;

        m_questId = questId;
        m_questSubState = questSubState;
	}

	public override byte[] GetBody()
	{
        int channelID = Lobby.GetInstance().GetChannelID();

		BytesBuffer bb = new BytesBuffer(4 + 2 + 1);

        bb.AddInt(channelID);
        bb.AddShort(m_questId);
        bb.AddByte(m_questSubState);

		return bb.GetBytes();
	}
}
