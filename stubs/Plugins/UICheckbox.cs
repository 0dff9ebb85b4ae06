// Stand-in for NGUI 2.x's UICheckbox (written from its callers): a click toggles it; each change sends
// functionName(isChecked) to eventReceiver with current set to this checkbox.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public static UICheckbox current;

	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	void OnClick()
	{
		if (enabled) isChecked = !mChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			current = this;
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}
}
