// Stand-in for NGUI 2.x's IgnoreTimeScale (written from its callers): the real time between updates, for
// animations that run while the game is paused.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLastTime = -1f;

	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLastTime < 0f ? 0f : now - mLastTime;
		mLastTime = now;
		return delta;
	}

	void OnEnable()
	{
		mLastTime = -1f;
	}
}
