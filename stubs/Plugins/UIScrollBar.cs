// Stand-in for NGUI 2.x's UIScrollBar (written from its callers): where the view is (scrollValue, 0 to 1)
// and how much of the content it shows (barSize, 0 to 1); set by UIDraggablePanel.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue = 0f;
	public float barSize = 1f;
}
