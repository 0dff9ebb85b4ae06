using UnityEngine;

public class UIOnQuit : MonoBehaviour
{
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
        Debug.Log("Quit Click!");
        // Asks for confirmation instead of quitting directly.
        UIAndroidQuitMsgBox.ShowQuitConfirmMsg();
	}
}
