// Stand-in for NGUI 2.x's UICamera (written from its callers). No screen is drawn and raycasts hit
// nothing, so the host and the tests deliver the touch events themselves through Notify, as the camera
// does: Notify(button, "OnClick", null) clicks a button; OnPress takes a bool, OnDrag a Vector2 delta (kept
// in currentTouch for the draggable panels), OnScroll a float, OnSubmit and OnInput a string.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	public static GameObject hoveredObject;
	public static RaycastHit lastHit;
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// Sends funcName(obj) to every script on go, if go is active.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (!NGUITools.GetActive(go)) return;
		if (obj is Vector2) currentTouch.delta = (Vector2)obj;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
