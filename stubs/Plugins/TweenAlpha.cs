// Stand-in for NGUI 2.x's TweenAlpha (written from its callers): tweens the alpha of the widgets on the
// object and under it.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float a = Mathf.Lerp(from, to, factor);
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = a;
	}
}
