using UnityEngine;

public class StartMenuSender : MonoBehaviour {
	
	public StartButtonType Message = StartButtonType.None;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Forwards Message; StartMenuManage.Start must have run first.
	/// </summary>
	void OnClick() {
		StartMenuManage.GetInstance().HandleMessage( Message, gameObject );
	}
}
