using UnityEngine;

public class AddComonemt : MonoBehaviour {
	public GameObject addTarget;
	public GameObject addPrefab;
	private GameObject aa;

	/// <summary>
	/// Spawns addPrefab under addTarget, then destroys this object so a click spawns only once.
	/// </summary>
	void OnClick () {
		aa =NGUITools.AddChild(addTarget,addPrefab);
		aa.transform.localPosition=new Vector3(0,0,0);
		aa.transform.localScale=new Vector3(1,1.7f,1);
		Destroy(gameObject);
	}
	
}
