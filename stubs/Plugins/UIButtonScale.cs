// Stand-in for NGUI 2.x's UIButtonScale (written from its callers): scales tweenTarget (this object unless
// set) by pressed while the button is held, when enabled.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	Vector3 mScale;
	bool mHeld = false;

	void OnPress(bool isPressed)
	{
		if (!enabled || isPressed == mHeld) return;
		if (tweenTarget == null) tweenTarget = transform;
		if (isPressed) mScale = tweenTarget.localScale;
		tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
		mHeld = isPressed;
	}
}
