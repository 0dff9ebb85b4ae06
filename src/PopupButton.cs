/*
 * On an NGUI click, makes Poptarget active when isPoptarget is false and inactive when it is true.
 * Nothing happens if Poptarget is null, and isPoptarget is not changed by the click.
 */
using UnityEngine;

public class PopupButton : MonoBehaviour {

    public GameObject[] backObj;
    public GameObject Poptarget;
    public bool isPoptarget;

    public PopupButton()
    {
    }
	void Start () 
    {
	
	}

	
	void Update () 
    {
	
	}

    void OnClick()
    {
        if (Poptarget != null)
        { 
            NGUITools.SetActive(Poptarget, !isPoptarget);
        }
    }
}
