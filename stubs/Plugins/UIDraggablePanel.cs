// Stand-in for NGUI 2.x's UIDraggablePanel (written from its callers): drags the content of the clipped
// panel on its object along the axes in scale, by the delta of UICamera.currentTouch, and on release
// eases it back inside the clip area. Moving the panel shifts its clipRange the other way, so the visible
// area stays put while the content moves.
using UnityEngine;

public class UIDraggablePanel : IgnoreTimeScale
{
	public Vector3 scale = Vector3.one;

	UIPanel mPanel;
	bool mPressed = false;
	Vector3 mRestore = Vector3.zero;

	UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	public bool IsMoving()
	{
		return mPressed || mRestore.sqrMagnitude > 0.01f;
	}

	public void Press(bool pressed)
	{
		mPressed = pressed;
		mRestore = Vector3.zero;
		if (!pressed) RestrictWithinBounds(false);
	}

	public void Drag()
	{
		if (!mPressed) return;
		Vector2 d = UICamera.currentTouch.delta;
		MoveRelative(new Vector3(d.x * scale.x, d.y * scale.y, 0f));
	}

	public void Scroll(float delta)
	{
		// 100 UI units per unit of scroll wheel delta.
		MoveRelative(new Vector3(scale.x, -scale.y, 0f) * (delta * 100f));
		RestrictWithinBounds(false);
	}

	// Brings the content back inside the clip area: at once when instant, else eased over the next frames.
	public void RestrictWithinBounds(bool instant)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		Vector3 offset = panel.CalculateConstrainOffset(b.min, b.max);
		offset = new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
		if (instant) MoveRelative(offset);
		else mRestore = offset;
	}

	// Puts the content's top left corner at the clip area's top left corner.
	public void ResetPosition()
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		Vector4 cr = panel.clipRange;
		Vector3 offset = new Vector3(cr.x - cr.z * 0.5f - b.min.x, cr.y + cr.w * 0.5f - b.max.y, 0f);
		mRestore = Vector3.zero;
		MoveRelative(new Vector3(offset.x * scale.x, offset.y * scale.y, 0f));
	}

	// No scroll bars are shown here.
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector4 cr = panel.clipRange;
		panel.clipRange = new Vector4(cr.x - relative.x, cr.y - relative.y, cr.z, cr.w);
	}

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		if (mPressed || mRestore.sqrMagnitude <= 0f) return;
		Vector3 step = mRestore.sqrMagnitude > 0.01f ? mRestore * (1f - Mathf.Exp(-13f * delta)) : mRestore;
		mRestore -= step;
		MoveRelative(step);
	}
}
