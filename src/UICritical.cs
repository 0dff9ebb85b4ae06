/*
 * Shows a floating damage number that follows a unit. Set fills the text and records the unit and
 * offset, Update keeps the label at the unit's projected screen position, and the tween's finish
 * callback hides it. A static list tracks the shown instances so CleanAll can hide them all at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICritical : MonoBehaviour {

	/// <summary>
	/// Shared by every instance; Set adds each object once and OnFinished removes it.
	/// </summary>
	static List<GameObject> list = new List<GameObject>();
	
	public UILabel				looseHp;
	private GameUnit			mUnit;
	private Vector3				mLastPos;
	private Vector3				mOffset = Vector3.zero;
	
	void Start ()
    {
        TweenScale tween = GetComponent<TweenScale>();
        tween.Reset();
        tween.Play(true);
	}

    void Update()
    {
        CalculatePos();
	}
		
	
	public void Set(int decreaseHp, GameUnit unit, Vector3 offset)
    {
		// Zero or negative damage leaves the label empty, while 25 shows -25.
		if(decreaseHp > 0)
		{
            looseHp.text = "-" + decreaseHp;
		}
		else
		{
			looseHp.text = string.Empty;
		}
				
		mUnit = unit;
		mOffset = offset;
        CalculatePos();
		
		if(!list.Contains(gameObject))
        {
			list.Add(gameObject);
		}

	}
	
	void OnFinished(UITweener tween){
		tween.gameObject.SetActive(false);
        if (list.Contains(tween.gameObject))
        {
			list.Remove(tween.gameObject);
		}
        
		mUnit = null;
	}

    void CalculatePos()
    {
        // When the unit's object is gone, the last known position is reused so the number stays
        // where the unit was.
        if (mUnit.GetObject() != null)
        {
            mLastPos = mUnit.GetPosition();
        }
        Vector3 local = HUDManager.GetInstance().GetScreen2DPos(mLastPos + mOffset);
        local.z = transform.localPosition.z;
        transform.localPosition = local;
    }
	
	public static void CleanAll()
	{
		foreach(GameObject one in list)
		{
			one.SetActive(false);
		}
		list.Clear();
	}
}
