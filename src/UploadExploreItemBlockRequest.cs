/*
 * The constructor stores nothing, and GetBody returns null in place of a body.
 */
using UnityEngine;

public class UploadExploreItemBlockRequest : Request
{
	private byte mBlockID;
	
	public UploadExploreItemBlockRequest(byte ID)
	{
	}
	
	public override byte[] GetBody()
	{
		return null;
	}
}
