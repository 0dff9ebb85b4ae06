using UnityEngine;

public class UIMoreGame : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Shown only for these two channels; otherwise hidden at start.
		if( FlurryScript.IsTelecomLoveGame() || FlurryScript.IsJiangSuMobile()) {
			this.gameObject.SetActive(true);
		} else {
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	void OnClick() {
		FlurryScript.ViewMoreGames();
	}
}
