using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Smooths a remote unit's movement: received transforms are kept in time order and the unit is
/// shown InterplolationBackTime milliseconds in the past, between the two samples around that
/// moment (or at the newest one when none is newer). Each client starts its network clock at its
/// own ReadyForBattle, so a sample is placed on this client's clock when it arrives.
/// </summary>
public class NetworkTransformInterpolation
{
	protected const int MAX_STATES = 20;

	protected GameUnit mUnit;
	protected Transform mTransform;
	protected List<NetworkTransform> mStates = new List<NetworkTransform>();

	public byte StateId { get; set; }
	public Vector3 SyncPosition { get; protected set; }
	public Quaternion SyncQuaternion { get; protected set; }

	public NetworkTransformInterpolation(GameUnit unit)
	{
		mUnit = unit;
		SyncQuaternion = Quaternion.identity;
	}

	public void SetTransform(Transform transform)
	{
		mTransform = transform;
	}

	public void ReceiveTransform(NetworkTransform transform)
	{
		transform.TimeStamp = TimeManager.GetInstance().NetworkTime;
		mStates.Add(transform);
		if (mStates.Count > MAX_STATES)
		{
			mStates.RemoveAt(0);
		}
	}

	public void Clean()
	{
		mStates.Clear();
	}

	public void Loop()
	{
		if (mStates.Count == 0)
		{
			// Before its first sample the unit stays where it was put (its spawn point).
			Transform transform = mTransform != null ? mTransform : mUnit.GetTransform();
			if (transform != null)
			{
				SyncPosition = transform.position;
				SyncQuaternion = transform.rotation;
			}
			return;
		}
		int renderTime = TimeManager.GetInstance().NetworkTime - TimeManager.GetInstance().InterplolationBackTime;
		NetworkTransform to = mStates[mStates.Count - 1];
		NetworkTransform from = to;
		for (int i = mStates.Count - 1; i > 0 && mStates[i].TimeStamp > renderTime; i--)
		{
			to = mStates[i];
			from = mStates[i - 1];
		}
		float t = 1f;
		if (to != from && to.TimeStamp > from.TimeStamp && renderTime < to.TimeStamp)
		{
			t = Mathf.Clamp01((float)(renderTime - from.TimeStamp) / (to.TimeStamp - from.TimeStamp));
		}
		SyncPosition = Vector3.Lerp(from.Pos, to.Pos, t);
		SyncQuaternion = Quaternion.Slerp(Quaternion.Euler(0, from.Angle, 0), Quaternion.Euler(0, to.Angle, 0), t);
	}
}
