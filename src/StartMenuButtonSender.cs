using UnityEngine;

/// <summary>
/// Holds no state or behaviour of its own.
/// </summary>
public class StartMenuButtonSender : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
