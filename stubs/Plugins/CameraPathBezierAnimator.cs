// Stand-in for the camera-path animator plug-in's animator (written from its callers): Play moves
// animationTarget along the CameraPathBezier on this object (or one added, whose control points are this
// object's children) over pathTime seconds, facing the path's target if it has one, then plays
// nextAnimation. Reset puts it back to the start, stopped.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
	public Transform animationTarget;
	public CameraPathBezierAnimator nextAnimation;
	public float pathTime = 10f;

	CameraPathBezier mPath;
	float mTime = 0f;
	bool mPlaying = false;

	CameraPathBezier path
	{
		get
		{
			if (mPath == null) mPath = GetComponent<CameraPathBezier>();
			if (mPath == null) mPath = gameObject.AddComponent<CameraPathBezier>();
			return mPath;
		}
	}

	public void Play()
	{
		mPlaying = true;
	}

	public void Reset()
	{
		mPlaying = false;
		mTime = 0f;
	}

	void Update()
	{
		if (!mPlaying || animationTarget == null) return;
		mTime += Time.deltaTime;
		float t = pathTime > 0f ? Mathf.Clamp01(mTime / pathTime) : 1f;
		animationTarget.position = path.GetPathPosition(t);
		if (path.target != null) animationTarget.LookAt(path.target);
		if (t < 1f) return;
		mPlaying = false;
		if (nextAnimation != null)
		{
			if (nextAnimation.animationTarget == null) nextAnimation.animationTarget = animationTarget;
			nextAnimation.Play();
		}
	}
}
