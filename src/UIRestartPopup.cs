/*
 * Runs a restart overlay on real time. At 80% of the tween duration it restarts once, and at twice
 * the duration it hides itself and its collider; a 1 s tween restarts at 0.8 s and hides at 2 s.
 */
using UnityEngine;

public class UIRestartPopup : MonoBehaviour
{
    public TweenAlpha TweenAlpha;
    public GameObject Collider;

	private float mStartFadeOutTime = 0;
	private bool  mIsRestart = false;

	public void StartFadeOut()
	{
		mStartFadeOutTime = Time.realtimeSinceStartup;
		gameObject.SetActive(true);
		TweenAlpha.enabled = true;
		mIsRestart = false;
        Collider.SetActive(true);
	}

	void Update()
	{
		// mIsRestart keeps DoRestart from being called again on later frames.
		if (!mIsRestart && Time.realtimeSinceStartup - mStartFadeOutTime > TweenAlpha.duration * 0.8f)
		{
			Time.timeScale = 1f;
			GameLogic.GetInstance().DoRestart();

			mIsRestart = true;
		}

		if (Time.realtimeSinceStartup - mStartFadeOutTime > TweenAlpha.duration * 2)
		{
			gameObject.SetActive(false);
            Collider.SetActive(false);
		}
	}
}
