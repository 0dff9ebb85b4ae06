using UnityEngine;

/// <summary>
/// Uses SwitchMange's show and hide unchanged.
/// </summary>
public class AssistantQueueSwitchManage : SwitchMange {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
