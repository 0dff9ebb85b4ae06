/*
 * Packs a position, a Y rotation and a state id into nine bytes. Each float is stored as tenths in
 * a short, so x 12.34 is stored as 123 and returns as 12.3.
 */
using UnityEngine;

public struct UnitTransformState
{
	public short x;
	public short y;
	public short z;
	public short angleY;
	public byte stateId;
	
	public static int Size()
	{
		return 9;
	}
	
	public void Init(Vector3 pos, Vector3 elurAngles, byte state)
	{
		x = (short)(pos.x * 10);
		y = (short)(pos.y * 10);
		z = (short)(pos.z * 10);
		angleY = (short)(elurAngles.y * 10);
		stateId = state;
	}
	
	public Vector3 GetPosition()
	{
		return new Vector3(x * 0.1f, y * 0.1f, z * 0.1f);
	}
	
	public float GetAngleY()
	{
		return angleY * 0.1f;
	}	
}
