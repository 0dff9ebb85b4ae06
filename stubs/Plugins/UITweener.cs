// Stand-in for NGUI 2.x's UITweener (written from its callers): moves a value from its start to its end
// over duration seconds while enabled, then stops and sends callWhenFinished(this) to eventReceiver.
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	bool mForward = true;

	void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mForward ? step : -step;
		bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, finished);
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Plays towards the end value (forward) or back towards the start value.
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	// Puts the value back where the current direction starts.
	public void Reset()
	{
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	// Plays back towards the start if the value has left it, else towards the end.
	public void Toggle()
	{
		Play(mFactor <= 0f);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
