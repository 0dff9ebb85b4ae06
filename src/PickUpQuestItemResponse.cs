/*
 * Reads a single short ID for a quest item pickup; ProcessLogic takes no action on it.
 */
using UnityEngine;

class PickUpQuestItemResponse : Response
{
    protected short m_specialID;
    public PickUpQuestItemResponse() { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
	    m_specialID = bb.ReadShort();
	}
	public override void ProcessLogic()
	{
	}
}
