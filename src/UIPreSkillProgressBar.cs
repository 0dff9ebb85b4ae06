/*
 * Shows progress by writing a fill amount to a child UIFilledSprite; SetProgress does nothing if
 * Awake found none.
 */
using UnityEngine;

public class UIPreSkillProgressBar : MonoBehaviour
{
	private UIFilledSprite mFilledSprite;
	
	void Awake()
	{
		mFilledSprite = transform.GetComponentInChildren<UIFilledSprite>();
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	void Update()
	{
	}

	public void SetProgress(float percent)
	{
		if (mFilledSprite != null)
		{
			mFilledSprite.fillAmount = percent;
		}
	}
}
