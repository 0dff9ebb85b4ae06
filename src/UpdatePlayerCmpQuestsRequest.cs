/*
 * Builds request 153 with quest ids in the same layout as request 152: channel id at send time, a
 * one-byte count, then each id as a short. The constructors copy the caller's array, list or
 * single id into a private array and log each entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdatePlayerCmpQuestsRequest : Request
{
    protected short[] m_quests;

    public UpdatePlayerCmpQuestsRequest(short[] quests)
	{
		requestID = 153;
        m_quests = new short[quests.Length];
        for (int i = 0; i < quests.Length; ++i)
        {
            m_quests[i] = quests[i];
            Debug.Log("UpdatePlayerCmpQuestsRequest.Acc: " + i + ": " + m_quests[i]);
        }
	}

    // <summary>
    // 모두 퀘스트 Common Id들을 받는다.
    // </summary>
    public UpdatePlayerCmpQuestsRequest(List<short> quests)
    {
        requestID = 153;
        m_quests = new short[quests.Count];
        for (int i = 0; i < quests.Count; ++i)
        {
            m_quests[i] = quests[i];
            Debug.Log("UpdatePlayerCmpQuestsRequest.Acc: " + i + ": " + m_quests[i]);
        }
    }

    public UpdatePlayerCmpQuestsRequest(short questId)
    {
        requestID = 153;
        m_quests = new short[1];
        m_quests[0] = questId;
        Debug.Log("UpdatePlayerCmpQuestsRequest.Acc: " + 0 + ": " + m_quests[0]);
    }

	public override byte[] GetBody()
	{
        int count = m_quests.Length;
        int channelID = Lobby.GetInstance().GetChannelID();

		// With one quest the body is 4 + 1 + 2 = 7 bytes.
		BytesBuffer bb = new BytesBuffer(4 + 1 + count * 2);

        bb.AddInt(channelID);
        bb.AddByte((byte)count);

        for (int i = 0; i < count; ++i)
            bb.AddShort(m_quests[i]);

		return bb.GetBytes();
	}
}
