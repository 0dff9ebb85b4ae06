// Stand-in for NGUI 2.x's UIGrid (written from its callers): lays out its active children in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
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

	// Places the active children in order, left to right in one line, one cell apart.
	public void Reposition()
	{
		Transform myTrans = transform;
		int x = 0;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, 0f, depth);
			++x;
		}
	}
}
