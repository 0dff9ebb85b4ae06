/*
 * ReadData wraps the boss state payload without reading any field, and ProcessLogic only looks up
 * the game world.
 */
using UnityEngine;

public class BossStateResponse : Response
{
	public BossStateResponse()
	{
	}

	public override void ReadData(byte[] data)
	{
		BytesBuffer bb = new BytesBuffer(data);
	}
	
	public override void ProcessLogic()
	{
	    GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
	}
}
