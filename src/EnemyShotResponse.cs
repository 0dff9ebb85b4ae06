/*
 * Decodes an enemy-shot message into an enemy type byte followed by two groups of three short
 * values, each read in x, y, z order; ProcessLogic does nothing with them.
 */
using UnityEngine;

class EnemyShotResponse : Response
{
	protected byte m_enemyType;
	protected short m_x;
	protected short m_y;
	protected short m_z;
	protected short m_sx;
	protected short m_sy;
	protected short m_sz;
	
	public EnemyShotResponse() { }

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
		m_enemyType = bb.ReadByte();
		m_x = bb.ReadShort();
		m_y = bb.ReadShort();
		m_z = bb.ReadShort();
		m_sx = bb.ReadShort();
		m_sy = bb.ReadShort();
		m_sz = bb.ReadShort();
	}
	
	public override void ProcessLogic()
	{
	}
}
