/*
 * Child trigger of OneWayAppearDisappear. It tracks whether an object tagged Player is inside and
 * forwards enters and exits to the OneWayAppearDisappear component on its parent, which must
 * exist.
 */
using UnityEngine;

public class OneWayAppearDisappearApart : MonoBehaviour
{
    bool touched;
    OneWayAppearDisappear parent;
	// Use this for initialization
	void Start () 
    {
        parent = gameObject.transform.parent.gameObject.GetComponent<OneWayAppearDisappear>();
	}
	
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // touched is set before notifying the parent, so the parent's isTouched checks see the
            // current state.
            touched = true;
            parent.Enter(this);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            touched = false;
            parent.Exit(this);
        }
    }

    public bool isTouched()
    {
        return touched;
    }
}
