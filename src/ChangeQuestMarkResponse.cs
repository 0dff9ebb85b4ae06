/*
 * Reads a quest common id as one short from the payload; ProcessLogic takes no action on it.
 */
using UnityEngine;

public class ChangeQuestMarkResponse : Response
{
    public short m_questCommonId;

	public ChangeQuestMarkResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);

        m_questCommonId = bb.ReadShort();
	}

	public override void ProcessLogic()
	{
	}
}
