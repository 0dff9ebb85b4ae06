/*
 * Marks whether an object tagged "Player" is inside this trigger zone and reports each entry and
 * exit to the FourBlocksTrigger on the parent.
 */
using UnityEngine;

public class FourBlocksTriggerApart : MonoBehaviour {
	public bool touched = false;
	private FourBlocksTrigger parent;
	void Start()
	{
		// The parent object must carry a FourBlocksTrigger.
		parent = gameObject.transform.parent.gameObject.GetComponent<FourBlocksTrigger>();
	}
	public void OnTriggerEnter(Collider other)  {
		if(other.gameObject.tag == "Player") {
			touched = true;
			parent.Enter(this);
		}
	}
	public void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player") {
			touched = false;
			parent.Exit(this);
		}
	}
	public bool isTouched()
	{
		return touched;
	}
}
