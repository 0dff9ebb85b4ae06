/*
 * Every frame, copies the target's local x into this object's local position and sets local y and
 * z to 0.
 */
using UnityEngine;

public class SceneQueueManage : MonoBehaviour
{
    public Transform mTraget;
    #region API
	void Start () 
    {
	}
	
	void Update () 
    {
        transform.localPosition = new Vector3(mTraget.localPosition.x, 0, 0);
	}
    #endregion
}
