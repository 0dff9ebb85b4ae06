/*
 * Floating text that rises for m_Duration seconds and then returns itself to the HUD object pool.
 * With no unit it drifts up in UI space. With a unit it follows the unit's position plus a growing
 * upward offset, projected to screen each frame. A static list tracks live texts so CleanAll can
 * pool them all at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIScreenText : MonoBehaviour
{
	float m_LastActiveTime;
	public float m_Duration = 0.8f;
	public float mMoveUpSpeed = 180f;
	UILabel mLabel;
	TweenScale tweenScale;
	Vector3 mStartPos;
	GameUnit mUnit;
	Vector3 mUpOffset;
	
	static List<GameObject> list = new List<GameObject>();
	
	void Awake()
	{
		mLabel = gameObject.GetComponentInChildren<UILabel>();
		tweenScale = gameObject.GetComponentInChildren<TweenScale>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if (Time.time - m_LastActiveTime > m_Duration)
		{
			if (ObjectPool.sGetInstance() != null)
			{
				ObjectPool.sGetInstance().HUDDeallocate(gameObject);	
			}
			if (list.Contains(gameObject))
			{
				list.Remove(gameObject);
			}
			mUnit = null;
		}
		else
		{
			if (mUnit == null)
			{
				transform.localPosition += new Vector3(0, mMoveUpSpeed * Time.deltaTime, 0);
			}
			else
			{
				// The offset grows 10 world units per second, so it reaches 8 by the 0.8 s default
				// end.
				mUpOffset += Vector3.up * 10f * Time.deltaTime;
				// Once the unit stops playing, its last known position is kept so the text doesn't
				// jump.
				if (mUnit.InPlayingState()) mStartPos = mUnit.GetPosition();
				CalculateScreenPos(mUpOffset + mStartPos);
			}
		}
	}
	
	public void Active(Vector3 localPos, string text, GameUnit unit)
	{
		mStartPos = localPos;
		mLabel.text = text;
		m_LastActiveTime = Time.time;
		transform.localScale = Vector3.one;
		if (tweenScale != null) tweenScale.Reset();
		mUnit = unit;
		mUpOffset = Vector3.zero;
		CalculateScreenPos(mStartPos);
		
		if (!list.Contains(gameObject))
		{
			list.Add(gameObject);
		}
	}
	
	private void CalculateScreenPos(Vector3 worldPos)
	{
		Vector3 pos = TopviewCamera.GetInstance().GetScreenPos(worldPos);
		// Turns screen pixels into centre-origin UI coordinates, raised 60 px, then scales by
		// HUDManager.Ratio while keeping the current z.
		pos.x -= HUDManager.HalfWidth;
		pos.y -= HUDManager.HalfHeight - 60f;
		pos *= HUDManager.Ratio;
		pos.z = transform.localPosition.z;
		transform.localPosition = pos;
	}
	
	public static void CleanAll()
	{
		foreach (GameObject go in list)
		{
			ObjectPool.sGetInstance().HUDDeallocate(go);
		}
		list.Clear();
	}
}
