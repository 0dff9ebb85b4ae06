/*
 * Reads a single short sequence ID for an item pickup; ProcessLogic takes no action on it.
 */
using UnityEngine;
class PickUpItemResponse : Response
{
    protected short m_sequenceID;
    public PickUpItemResponse() { }
	
	public override void ReadData( byte[] data )
	{
		BytesBuffer bb = new BytesBuffer(data);
	    m_sequenceID = bb.ReadShort();
	}
	
	public override void ProcessLogic()
	{
	}
}
