/*
 * Declares weapon fields but builds no body: GetBody returns null.
 */
using UnityEngine;

public class PlayerRefreshWeaponRequest : Request
{
	private WeaponInfo[] mWeaponInfoList;
	private byte mCurrentWeaponIndex;
	
	public PlayerRefreshWeaponRequest()
	{
	}
	
	public override byte[] GetBody()
	{
		return null;
	}
}
