// Stand-in for NGUI 2.x's UIPanel (written from its callers): the clip area of a panel and keeping
// content inside it. clipRange is (centre x, centre y, width, height) in the panel's local space.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;

	public Transform cachedTransform { get { return transform; } }

	// How far content spanning min..max must move to lie inside the clip area; content larger than the
	// area is aligned to its left and top edges.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector2 areaMin = new Vector2(clipRange.x - clipRange.z * 0.5f, clipRange.y - clipRange.w * 0.5f);
		Vector2 areaMax = new Vector2(clipRange.x + clipRange.z * 0.5f, clipRange.y + clipRange.w * 0.5f);
		return new Vector3(ConstrainAxis(min.x, max.x, areaMin.x, areaMax.x, true), ConstrainAxis(min.y, max.y, areaMin.y, areaMax.y, false), 0f);
	}

	static float ConstrainAxis(float min, float max, float areaMin, float areaMax, bool alignMin)
	{
		if (max - min > areaMax - areaMin) return alignMin ? areaMin - min : areaMax - max;
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}

	// Moves the target so that its widgets lie inside the clip area, at once or by a spring.
	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, target);
		Vector3 offset = CalculateConstrainOffset(b.min, b.max);
		if (offset.sqrMagnitude <= 0f) return false;
		if (immediate) target.localPosition += offset;
		else SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f).worldSpace = false;
		return true;
	}
}
