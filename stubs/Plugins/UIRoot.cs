// Stand-in for NGUI 2.x's UIRoot (written from its callers): a fixed-size root, manualHeight units tall
// whatever the screen, scaled so that the UI camera's view (2 units tall) shows that height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }

	void Update()
	{
		float size = 2f / activeHeight;
		transform.localScale = new Vector3(size, size, size);
	}
}
