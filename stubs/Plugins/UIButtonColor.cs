// Stand-in for NGUI 2.x's UIButtonColor (written from its callers): tints the widget of tweenTarget (this
// object unless set) while the button is pressed.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);

	Color mDefault;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	void OnPress(bool isPressed)
	{
		UIWidget w = enabled ? tweenTarget.GetComponent<UIWidget>() : null;
		if (w == null) return;
		if (isPressed)
		{
			mDefault = w.color;
			w.color = pressed;
		}
		else w.color = mDefault;
	}
}
