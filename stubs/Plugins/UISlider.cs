// Stand-in for NGUI 2.x's UISlider (written from its callers): a value from 0 to 1, shown as the fill of
// the foreground sprite.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			UISprite sprite = foreground != null ? foreground.GetComponent<UISprite>() : null;
			if (sprite != null) sprite.fillAmount = mValue;
		}
	}
}
