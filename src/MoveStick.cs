/*
 * Drives a virtual joystick. SetDirection offsets the stick from the background by Radius times x
 * and y. Reset puts stick and background back at the local origin and returns the control to where
 * Start found it.
 */
using UnityEngine;

public class MoveStick : MonoBehaviour 
{
    public GameObject Stick;
    public GameObject BackGround;

    private Vector3 mInitPosition;
    public static float Radius = 50;

	// Use this for initialization
	void Start () 
    {
        this.mInitPosition = this.transform.localPosition;
	}

    public void SetDirection( float x, float y )
    {
        // With x = 1, y = 0 and Radius 50, the stick sits 50 units right of the background. Inputs
        // are not clamped.
        this.Stick.transform.localPosition = this.BackGround.transform.localPosition + new Vector3( MoveStick.Radius * x, MoveStick.Radius * y, 0 );
    }

    public void Reset()
    {
        this.Stick.transform.localPosition = Vector3.zero;
        this.BackGround.transform.localPosition = Vector3.zero;
        this.transform.localPosition = this.mInitPosition;
    }
}
