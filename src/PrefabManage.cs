/*
 * Marker component that carries an integer id; Start and Update are empty.
 */
using UnityEngine;

public class PrefabManage : MonoBehaviour
{
    public int id;
    
	void Start()
    {
    }
	
	void Update () 
    {
	}
}
