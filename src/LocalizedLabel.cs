/*
 * Fills the UILabel on the same object with the text for LocalizeID, in play mode and in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalizedLabel : MonoBehaviour {

	public string LocalizeID;
	
	private bool	mStarted;
	
	void Start() 
	{
		mStarted = true;
        UILabel label = GetComponent<UILabel>();
        label.text = LocalizationManager.GetInstance().GetString(LocalizeID);
	}
	
	void OnEnable() {
		// OnEnable runs before the first Start, so this sets the label only until Start has run.
		if (!mStarted)
		{
            UILabel label = GetComponent<UILabel>();
            label.text = LocalizationManager.GetInstance().GetString(LocalizeID);
		}
	}
	

}
