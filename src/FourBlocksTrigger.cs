/*
 * Switches the top-view camera among four preset camera objects depending on which of four child
 * trigger zones the player is in. Child zones report Enter and Exit; the first Enter picks a zone,
 * and after that the zone changes only when the player leaves the current one while standing in
 * another. The state never goes back to UNKNOW.
 */
using UnityEngine;

public class FourBlocksTrigger : MonoBehaviour {
	public FourBlocksTriggerApart FrontBlock;
	public GameObject FrontBlockCamera;
	public FourBlocksTriggerApart LeftBlock;
	public GameObject LeftBlockCamera;
	public FourBlocksTriggerApart BackBlock;
	public GameObject BackBlockCamera;
	public FourBlocksTriggerApart RightBlock;
	public GameObject RightBlockCamera;
	/// <summary>
	/// speed, rotSpeed and time are passed unchanged to TopviewCamera for every camera change.
	/// </summary>
	public float speed = 0;
	public float rotSpeed = 0;
	public float time = 0;
	private enum EFourBlockState
	{
		UNKNOW = 0,
		FRONT,
		LEFT,
		BACK,
		RIGHT
	}
	private EFourBlockState mState;
	// Use this for initialization
	void Start () {
		mState = EFourBlockState.UNKNOW;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Leaving a zone that is not the current one does nothing, and leaving the current one while
	/// touching no other keeps the camera. Other zones are checked in a fixed order, so in LEFT,
	/// leaving Left while Front and Back are both touched picks Front.
	/// </summary>
	public void Exit(FourBlocksTriggerApart apart)
	{
		switch(mState)
		{
		case EFourBlockState.UNKNOW: break;
		case EFourBlockState.LEFT:
			if(apart == LeftBlock)
			{
				if(FrontBlock.isTouched())
					ChangeToFront();
				else if(BackBlock.isTouched())
					ChangeToBack();
				else if(RightBlock.isTouched())
					ChangeToRight();
			}
			break;
		case EFourBlockState.FRONT:
			if(apart == FrontBlock)
			{
				if(LeftBlock.isTouched())
					ChangeToLeft();
				else if(BackBlock.isTouched())
					ChangeToBack();
				else if(RightBlock.isTouched())
					ChangeToRight();
			}
			break;
		case EFourBlockState.BACK:
			if(apart == BackBlock)
			{
				if(FrontBlock.isTouched())
					ChangeToFront();
				else if(LeftBlock.isTouched())
					ChangeToLeft();
				else if(RightBlock.isTouched())
					ChangeToRight();
			}
			break;
		case EFourBlockState.RIGHT:
			if(apart == RightBlock)
			{
				if(FrontBlock.isTouched())
					ChangeToFront();
				else if(BackBlock.isTouched())
					ChangeToBack();
				else if(LeftBlock.isTouched())
					ChangeToLeft();
			}
			break;
		}
	}
	public void Enter(FourBlocksTriggerApart apart)
	{
		// After the first zone is chosen, entries change nothing; switches come only from Exit.
		if(mState == EFourBlockState.UNKNOW)
		{
			if(apart == BackBlock)
			{
				ChangeToBack();
			}
			else if(apart == FrontBlock)
			{
				ChangeToFront();
			}
			else if(apart == LeftBlock)
			{
				ChangeToLeft();
			}
			else if(apart == RightBlock)
			{
				ChangeToRight();
			}
		}
	}
	private void ChangeToFront()
	{
		mState = EFourBlockState.FRONT;
		ChangeCamera(FrontBlockCamera);
	}
	private void ChangeToBack()
	{
		mState = EFourBlockState.BACK;
		ChangeCamera(BackBlockCamera);
	}
	private void ChangeToRight()
	{
		mState = EFourBlockState.RIGHT;
		ChangeCamera(RightBlockCamera);
	}
	private void ChangeToLeft()
	{
		mState = EFourBlockState.LEFT;
		ChangeCamera(LeftBlockCamera);
	}
	private void ChangeCamera(GameObject whichCamera)
	{
		// The camera's current isChangeToCombat flag is passed back unchanged.
		TopviewCamera.GetInstance().SetupMoveCameraInfo(whichCamera, speed, rotSpeed, time, TopviewCamera.GetInstance().isChangeToCombat);
	}
}
