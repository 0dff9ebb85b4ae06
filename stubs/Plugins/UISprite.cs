// Stand-in for NGUI 2.x's UISprite (written from its callers): a widget that keeps its atlas, sprite name
// and fill.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum FillDirection
	{
		Horizontal,
	}

	public UIAtlas atlas;
	public string spriteName = "";
	public FillDirection fillDirection = FillDirection.Horizontal;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
