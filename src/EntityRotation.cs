/*
 * Spins its object every frame by speed, in degrees per second, around world or local axes.
 */
using UnityEngine;

public class EntityRotation : MonoBehaviour {
    public Vector3 speed;
    public bool dependOnWorld;//true就按世界坐标的轴，fals则按自身本地坐标的轴
	void Start () {
	
	}

    void Update()
    {
        if(dependOnWorld)
        {
            // Scaling by deltaTime keeps the turn rate independent of frame rate.
            gameObject.transform.Rotate(speed * Time.deltaTime, Space.World);
        }
        else
        {
            gameObject.transform.Rotate(speed * Time.deltaTime, Space.Self);
        }
        
    }
}
