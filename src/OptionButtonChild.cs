/*
 * Switches a button between its highlighted and dark child objects, so that exactly one of them is
 * active after DoHighLight.
 */
using UnityEngine;

public class OptionButtonChild : MonoBehaviour 
{
	public GameObject HighLight;
	public GameObject Dark;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void DoHighLight( bool bHightLight )
	{
		HighLight.SetActive( bHightLight );
		Dark.SetActive( !bHightLight );	
	}
}
