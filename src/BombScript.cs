using UnityEngine;

/// <summary>
/// Holds an inspector rotation speed; the component has no behaviour of its own.
/// </summary>
public class BombScript : MonoBehaviour
{
    public float m_RotateSpeed = 5;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }
}
