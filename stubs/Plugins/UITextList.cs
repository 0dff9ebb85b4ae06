// Stand-in for NGUI 2.x's UITextList (written from its callers): the lines added, shown in textLabel.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;

	List<string> mLines = new List<string>();

	public void Add(string text)
	{
		mLines.Add(text);
		if (textLabel != null) textLabel.text = string.Join("\n", mLines.ToArray());
	}
}
