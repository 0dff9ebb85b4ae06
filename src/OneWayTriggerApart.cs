/*
 * Marks one half of a OneWayTrigger doorway as touched while a Player-tagged collider is inside
 * it, and forwards each change to the OneWayTrigger on its direct parent.
 */
using UnityEngine;

public class OneWayTriggerApart : MonoBehaviour {
	private bool touched;
	private OneWayTrigger parent;
	// Use this for initialization
	void Start () {
		// The zone must be a direct child of an object with OneWayTrigger. Otherwise parent is
		// null and the first Player contact throws.
		parent = gameObject.transform.parent.gameObject.GetComponent<OneWayTrigger>();
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			touched = true;
			parent.Enter(this);
		}
	}	

	public void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			touched = false;
			parent.Exit(this);
		}
	}	

	public bool isTouched(){
		return touched;
	}

}
