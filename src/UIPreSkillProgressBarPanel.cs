/*
 * Keeps two pools of child objects, one of pre-skill progress bars handed out by GetOne and one of
 * five recall sprites played by PlayRecallHit. An inactive object counts as free, and activating
 * it claims it. Bars are freed by deactivating them, and RecallDone deactivates the recall sprite
 * that owns a given tweener.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIPreSkillProgressBarPanel : MonoBehaviour
{
	public static UIPreSkillProgressBarPanel sInstance;
	private List<UIPreSkillProgressBar> mAllPreSkillBars = new List<UIPreSkillProgressBar>();
	private List<GameObject> mRecallSprites = new List<GameObject>();

	void Awake()
	{
		UIPreSkillProgressBar[] allPreSkillBarsFound = transform.GetComponentsInChildren<UIPreSkillProgressBar>();
		mAllPreSkillBars.AddRange(allPreSkillBarsFound);
		foreach (UIPreSkillProgressBar preSkillBar in mAllPreSkillBars)
		{
			preSkillBar.gameObject.SetActive(false);
		}
		
		string[] recallsprites = {"SpriteRecall_0", "SpriteRecall_1", "SpriteRecall_2", "SpriteRecall_3", "SpriteRecall_4"};
		foreach (string str in recallsprites)
		{
			// Each of the five named children must exist, or .gameObject is read from a missing
			// result.
			mRecallSprites.Add(transform.FindChild(str).gameObject);
		}
		foreach (GameObject gameObj in mRecallSprites)
		{
			TweenPosition tweenPosition = gameObj.GetComponent<TweenPosition>();
			// Targets the top-left corner, 20 units in from each edge, measured from screen centre
			// at Awake time; e.g. 1024x768 gives (-492, 364).
			tweenPosition.to = new Vector3((- (float)Screen.width)* .5f + 20.0f, 
				((float)Screen.height) * .5f - 20.0f);
			gameObj.SetActive(false);
		}
		
		sInstance = this;
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	public UIPreSkillProgressBar GetOne()
	{
		foreach (UIPreSkillProgressBar preSkillBar in mAllPreSkillBars)
		{
			if (!preSkillBar.gameObject.activeSelf)
			{
				preSkillBar.gameObject.SetActive(true);
				return preSkillBar;
			}
		}
		
		// Null means every bar is already in use.
		return null;
	}
	
	public void PlayRecallHit()
	{
		foreach (GameObject gameObj in mRecallSprites)
		{
			if (!gameObj.activeSelf)
			{
				TweenPosition tweenPosition = gameObj.GetComponent<TweenPosition>();
				tweenPosition.Reset();
				tweenPosition.Play(true);
				
				TweenAlpha tweenAlpha = gameObj.GetComponent<TweenAlpha>();
				tweenAlpha.Reset();
				tweenAlpha.Play(true);
				
				gameObj.SetActive(true);
				// Only one free sprite plays per call; with all five active the call does nothing.
				break;
			}
		}
	}
	
	private void RecallDone(UITweener tweener)
	{
		tweener.gameObject.SetActive(false);
	}
}
