/*
 * Reads one short chest ID; ProcessLogic takes no action on it.
 */
using UnityEngine;

class OpenChestResponse : Response
{
	protected short m_chestID;
	
	public OpenChestResponse() { }

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		m_chestID = bb.ReadShort();
	}
	
	public override void ProcessLogic()
	{
	}
}
