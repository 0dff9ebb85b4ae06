// Stand-in for NGUI 2.x's UIGrid (written from its callers): lays out its active children in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	// Cells per row; 0 puts every child in one line.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Places the active children in order, left to right and top to bottom, one cell apart.
	public void Reposition()
	{
		Transform myTrans = transform;
		int x = 0;
		int y = 0;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
