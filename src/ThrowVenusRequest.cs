/*
 * Builds request 200, which spawns a number of items at a position, each with its own starting
 * velocity. The constructor creates num VenusItem entries with velocities from
 * LootManager.CalculateVelocity, and GetBody packs count, player id, position and velocities,
 * scaling floats by ten into shorts.
 */
using UnityEngine;
using System.Collections.Generic;

public class VenusItem
{
	public int uid;
	public int value;
	public Vector2 velocity;

	public VenusItem(int uid, int value, Vector2 velocity)
	{
		this.uid = uid;
		this.value = value;
		this.velocity = velocity;
	}
	
	public VenusItem()
	{
		this.uid = -1;
		this.value = 0;
		this.velocity = Vector3.zero;
	}
}

public class ThrowVenusRequest : Request
{
	protected int venusNum;
	protected int playerId;
	protected Vector3 position;
	
	protected List<VenusItem> venusList = new List<VenusItem>();
	
	public ThrowVenusRequest(int num, int playerId, Vector3 position)
	{
		requestID = 200;
		
		venusNum = num;
		this.playerId = playerId;
		this.position = position;
		
		LootManager lootManager = LootManager.GetInstance();
		for(int i = 0; i < num; i++)
		{
			VenusItem venus = new VenusItem(0, 1, lootManager.CalculateVelocity());
			
			venusList.Add(venus);
		}
	} 

	public override byte[] GetBody()
	{
		// 4 Bytes for venusNum, 4 Bytes for playerId, 3 * short for np position
		int size = 4 + 4 + venusNum * 4 + 6;
		
		// For three items the body is 4 + 4 + 3 * 4 + 6 = 26 bytes, as each item sends two
		// velocity shorts and nothing else.
		BytesBuffer bb = new BytesBuffer(size);
		bb.AddInt(venusNum);
		bb.AddInt(playerId);

		// Coordinates are multiplied by ten and truncated, so x = 12.37 is sent as 123.
		short npSpawnPosX = (short)(position.x * 10f);
		short npSpawnPosY = (short)(position.y * 10f);
		short npSpawnPosZ = (short)(position.z * 10f);
		bb.AddShort(npSpawnPosX);
		bb.AddShort(npSpawnPosY);
		bb.AddShort(npSpawnPosZ);

		for (int i = 0; i < venusNum; ++i) 
		{
			VenusItem venus = venusList[i];
			// add velocity
			short velocityX = (short)(venus.velocity.x * 10f);
			short velocityY = (short)(venus.velocity.y * 10f);			
			bb.AddShort(velocityX);
			bb.AddShort(velocityY);			
		}
		
		return bb.GetBytes();
	}
}
