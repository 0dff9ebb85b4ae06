// Stand-in for NGUI 2.x's NGUIMath (written from its callers).
using UnityEngine;

public static class NGUIMath
{
	// Direct3D 9 (the Windows players) samples texels half a pixel off, so an even-sized widget is shifted
	// by half a pixel there; other platforms need no shift.
	public static Vector3 ApplyHalfPixelOffset(Vector3 pos, Vector3 scale)
	{
		RuntimePlatform p = Application.platform;
		if (p != RuntimePlatform.WindowsPlayer && p != RuntimePlatform.WindowsEditor) return pos;
		if (Mathf.RoundToInt(scale.x) % 2 == 0) pos.x -= 0.5f;
		if (Mathf.RoundToInt(scale.y) % 2 == 0) pos.y += 0.5f;
		return pos;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	// Bounds of the active widgets under child, in root's local space. A widget covers its local unit
	// square around its pivot (its scale is its size in pixels).
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, 0f);
				Vector3 v = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
		}
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}
