/*
 * Shows ComboManager's combo count while it is above zero and the game is not paused, and hides
 * the tween object otherwise. The label and a restarted scale tween change only when the count
 * differs from the last value shown.
 */
using UnityEngine;

public class UIComboCount : MonoBehaviour {
	
	private UILabel comboCountLabel;
	private int mCount;
	
	public TweenScale mTweenScale;
	public GameObject mTweenScaleGO;
	
	
	void Awake()
	{
		// Awake needs a child at Child/ComboCount that carries a UILabel; the widget starts
		// hidden.
		GameObject obj = transform.FindChild("Child/ComboCount").gameObject;
		
		comboCountLabel  = obj.GetComponent<UILabel>();
		mCount = 0;

        Show(false, false);
	}
	
	void Start () {
	
	}
	
	void Update () {
		
		int cur = ComboManager.sGetInstance().GetCombo();
		
		if(cur>0 && !GameLogic.isPause)
		{
			Show(true, ComboManager.sGetInstance().IsFloatingCombo);
		
			if(mCount != cur)
			{				
				mCount = cur;
				comboCountLabel.text = "" + cur;
				
				// Reset followed by Toggle replays the pop animation for each new count.
				mTweenScale.Reset();
				mTweenScale.Toggle();
			}
		}
		else
		{
			Show(false, false);
		}
		
	}
	
	void Show(bool flag, bool isFloatingHit)
	{
		if(flag)
		{			
			if (isFloatingHit)
            {
                if (!mTweenScaleGO.activeSelf)
                {
                    mTweenScaleGO.SetActive(true);
                }
			}
			else
			{
				if(!mTweenScaleGO.activeSelf)
				{
					mTweenScaleGO.SetActive(true);
				}
			}
			
		}
		else
		{
			if(mTweenScaleGO.activeSelf)
			{
				mTweenScaleGO.SetActive(false);
			}
		}
	}
}
