// Stand-in for NGUI 2.x's UICheckbox (written from its callers): a click toggles it (a checkbox under a
// radioButtonRoot is only checked, and unchecks the others there); each change sends
// functionName(isChecked) to eventReceiver with current set to this checkbox. A state set before Start is
// applied at Start.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public static UICheckbox current;

	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked { get { return mChecked; } set { if (radioButtonRoot == null || value) Set(value); } }

	void Start()
	{
		mStarted = true;
		mChecked = !startsChecked;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled) isChecked = !mChecked;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = startsChecked = state;
			return;
		}
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
			{
				if (cb != this) cb.Set(false);
			}
		}
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			current = this;
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}
}
