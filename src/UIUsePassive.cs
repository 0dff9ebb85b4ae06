/*
 * Pops up a localized passive-skill name at a given position and scales it in on Start. A static
 * list tracks shown popups so CleanAll can hide all of them; OnFinished hides a popup by its
 * tweener and drops it from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUsePassive : MonoBehaviour
{
	public UILabel skillName;

	static List<GameObject> list = new List<GameObject>();

	void Start()
	{
		TweenScale ts = GetComponent<TweenScale>();
		ts.Reset();
		ts.Play(true);
	}
	
	void Update()
	{
	}

	public void Set(string localId, Vector3 position)
	{
        skillName.text = LocalizationManager.GetInstance().GetString(localId);
		transform.localPosition = position;
		if (!list.Contains(gameObject))
		{
			list.Add(gameObject);
		}
	}

	void OnFinished(UITweener tween)
	{
        tween.gameObject.SetActive(false);

		if (list.Contains(tween.gameObject))
		{
			list.Remove(tween.gameObject);
		}
	}

	public static void CleanAll()
	{
		foreach (GameObject go in list)
		{
            go.SetActive(false);
		}
		list.Clear();
	}
}
