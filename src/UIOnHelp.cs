using UnityEngine;

public class UIOnHelp : MonoBehaviour
{
    public EHelpType helpType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
        // Sends the enum's integer value, so renumbering EHelpType changes what is sent.
        AndroidPluginScript.ShowHelpDialog((int)helpType);
	}
}
