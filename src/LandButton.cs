/*
 * Shows this object only while UIDailyReward.IsShutDown is false, checking for a change every
 * frame. It hides hasRewardHint once UIDailyReward.sInstance reports no reward left.
 */
using UnityEngine;

public class LandButton : MonoBehaviour {

	public GameObject hasRewardHint;

	bool isShutDown;
	// Use this for initialization
	void Start () {
		isShutDown = UIDailyReward.IsShutDown;

		gameObject.SetActive(!isShutDown);
	}
	
	// Update is called once per frame
	void Update () {
		if(isShutDown != UIDailyReward.IsShutDown)
		{
			isShutDown = UIDailyReward.IsShutDown;
			gameObject.SetActive(!isShutDown);	
		}
	
		if( hasRewardHint != null && hasRewardHint.activeSelf == true && UIDailyReward.sInstance.HasAnyReward() == false ){
			hasRewardHint.SetActive(false);
		}
	}
}
