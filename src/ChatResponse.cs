/*
 * Reads a chat message as two strings, sender name then text; ProcessLogic does nothing with them.
 */
using UnityEngine;

public class ChatResponse : Response
{
	private string m_name;
	private string m_text;
	
	public ChatResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		m_name = bb.ReadString();
		m_text = bb.ReadString();
	}

	public override void ProcessLogic()
	{
	}
}
