/*
 * Builds request 152, a list of quest ids for the local player. Each constructor copies its input
 * into its own short array and logs every entry, so later changes to the caller's array or list do
 * not reach the request. GetBody prefixes the list with the channel id, looked up at send time,
 * and a one-byte count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdatePlayerAccQuestsRequest : Request
{
    protected short[] m_quests;

    public UpdatePlayerAccQuestsRequest(short[] quests)
	{
		requestID = 152;
        m_quests = new short[quests.Length];
        for (int i = 0; i < quests.Length; ++i)
        {
            m_quests[i] = quests[i];
            Debug.Log("UpdatePlayerAccQuestsRequest.Acc: " + i + ": " + m_quests[i]);
        }
	}

    public UpdatePlayerAccQuestsRequest(short questId)
    {
        requestID = 152;
        m_quests = new short[1];
        m_quests[0] = questId;
        Debug.Log("UpdatePlayerAccQuestsRequest.Acc: " + 0 + ": " + m_quests[0]);
    }

    // <summary>
    // 모두 퀘스트 Common Id들을 받는다.
    // </summary>
    public UpdatePlayerAccQuestsRequest(List<short> quests)
    {
        requestID = 152;
        m_quests = new short[quests.Count];
        for (int i = 0; i < quests.Count; ++i)
        {
            m_quests[i] = quests[i];
            Debug.Log("UpdatePlayerAccQuestsRequest.Acc: " + i + ": " + m_quests[i]);
        }
    }

    public UpdatePlayerAccQuestsRequest(List<int> quests)
    {
        requestID = 152;
        m_quests = new short[quests.Count];
        for (int i = 0; i < quests.Count; ++i)
        {
            // Each int is narrowed to a short, keeping its low 16 bits, so 70000 is sent as 4464.
            m_quests[i] = (short)quests[i];
            Debug.Log("UpdatePlayerAccQuestsRequest.Acc: " + i + ": " + m_quests[i]);
        }
    }

	public override byte[] GetBody()
	{
        int count = m_quests.Length;
        int channelID = Lobby.GetInstance().GetChannelID();

		// Body size is 4 + 1 + 2 per quest, so three quests give 11 bytes.
		BytesBuffer bb = new BytesBuffer(4 + 1 + count * 2);

        bb.AddInt(channelID);
        bb.AddByte((byte)count);

        for (int i = 0; i < count; ++i)
            bb.AddShort(m_quests[i]);

		return bb.GetBytes();
	}
}
