/*
 * On click, instantiates addPrefab under addTarget at local origin, stretched 1.7 times
 * vertically, then destroys this object.
 */
using UnityEngine;

public class AddComonemt : MonoBehaviour {
	public GameObject addTarget;
	public GameObject addPrefab;
	private GameObject mAddedChild;

	void OnClick () {
		mAddedChild =NGUITools.AddChild(addTarget,addPrefab);
		mAddedChild.transform.localPosition=new Vector3(0,0,0);
		mAddedChild.transform.localScale=new Vector3(1,1.7f,1);
		Destroy(gameObject);
	}
	
}
