using UnityEngine;

/// <summary>
/// One credits block: a heading label plus the name labels that CreditName fills.
/// </summary>
public class ItemMange : MonoBehaviour {

	public UILabel Title;
	public UILabel[] name;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
