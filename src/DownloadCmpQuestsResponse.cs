/*
 * Reads a player channel id and a short-prefixed list of completed quest ids, logging each one;
 * ProcessLogic does nothing with them.
 */
using UnityEngine;

public class DownloadCmpQuestsResponse : Response
{
    protected int m_playerChannleID;
    protected short[] m_compQuests;

	public DownloadCmpQuestsResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);

        m_playerChannleID = bb.ReadInt();

        // A count of zero gives an empty array and reads nothing more.
        int count = bb.ReadShort();
        m_compQuests = new short[count];

        for (int i = 0; i < count; ++i)
        {
            m_compQuests[i] = bb.ReadShort();
            Debug.Log("Downloadcomp: " + m_compQuests[i]);
        }
	}

	public override void ProcessLogic()
	{
	}
}
