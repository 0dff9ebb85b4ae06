using UnityEngine;

/// <summary>
/// Holds only the Icon sprite. Start and Update are empty.
/// </summary>
public class CaptureEquipmentItem : MonoBehaviour {
	public UISprite Icon;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
