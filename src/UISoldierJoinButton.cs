using UnityEngine;

public class UISoldierJoinButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		// Relies on the team setup page instance already existing when this button is clicked.
		UITeamSetupPage.sGetInstance().ClickReadyForJoin();
	}
}
