/*
 * Moves an indicator point down a track as the achievement list panel is dragged, so its position
 * mirrors how far the list has been scrolled. Start records the starting positions and the
 * scrollable length, and Update maps the panel's vertical offset onto the track each frame.
 */
using UnityEngine;

public class AchievermentScroll : MonoBehaviour
{
	public GameObject point;
	private float DragPanelBegainPositionX = 0;
	private float DragPanelBegainPositionY = 0;
	private float PointBegainPositionX = 0;
	private float PointBegainPositionY = 0;
	private float DragPanelLength = 0;
	private float clipRangeW = 0;
	void Start ()
	{
		PointBegainPositionX = point.transform.localPosition.x;
		PointBegainPositionY = point.transform.localPosition.y;
		DragPanelBegainPositionY = gameObject.transform.localPosition.y;
		// The usable track height is the panel's clip height less 50.
		clipRangeW = GetComponent<UIPanel> ().clipRange.w - 50;
		// The item count is read once here, so the scroll length does not follow later changes to
		// the list. For example, 10 items with a 100-unit cell and a clip height of 450 give 1000
		// - 400 = 600.
		DragPanelLength = StartMenuManage.GetInstance ().GetAchievermentItemList ().Count*GetComponentInChildren<UIGrid> ().cellHeight - clipRangeW;
	}
	void Update ()
	{
		float tempLength = gameObject.transform.localPosition.y - DragPanelBegainPositionY;
		// With the numbers above, dragging the panel up by 300 moves the point down 400 * 300 /
		// 600 = 200.
		point.transform.localPosition = new Vector3 (PointBegainPositionX, PointBegainPositionY - clipRangeW * tempLength/DragPanelLength);
	}
}
