/*
 * Shows the role name on a label through a static reference to the enabled instance, and asks the
 * Android plugin to edit the name when clicked.
 */
using UnityEngine;

public class UISetRoleName : MonoBehaviour
{
	public UILabel label;
	static public UISetRoleName sInstance = null;
		
	void OnEnable()			{ sInstance = this; }
	void Disable()			{ sInstance = null; }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void SetRoleName(string rolename)
	{
		if(sInstance != null)
		{
			sInstance.label.text = rolename;
		}
	}
	
	void OnClick()
	{
		AndroidPluginScript.EditRoleName();
		Debug.Log("edit role name!");
	}
}
