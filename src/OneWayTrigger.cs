/*
 * Switches the top-view camera when the player walks through a doorway made of two child trigger
 * zones. Each child zone reports player entries and exits through Enter and Exit. mState remembers
 * which side's camera was applied last. Example: entering the out zone while still in the in zone
 * applies OutCamera. If the player then backs away and leaves the in zone without touching the out
 * zone, InCamera is restored.
 */
using UnityEngine;

public class OneWayTrigger : MonoBehaviour {
	public OneWayTriggerApart inTrigger;
	public OneWayTriggerApart outTrigger;
	public GameObject InCamera;
	public GameObject OutCamera;

	public float speed;
	public float rotSpeed;
	public float time;

	public bool noMoreUseCombatCameraIn;
	public bool noMoreUseCombatCameraOut;

	public bool holdLastMoveDirection;

	private enum EOneWayTriggerState{
		NONE,
		TOUCHIN,
		TOUCHOUT
	};

	private EOneWayTriggerState mState;

	void Start() {
		mState = EOneWayTriggerState.NONE;
	}

	public void Enter(OneWayTriggerApart apart){
		// A crossing is detected when the player touches the second zone while still inside the
		// first one.
		if(apart == inTrigger && outTrigger.isTouched()){
			RunInEvent();
			return;
		}
		if(apart == outTrigger && inTrigger.isTouched()){
			RunOutEvent();
			return;
		}
	}

	public void Exit(OneWayTriggerApart apart){
		// Leaving a zone without reaching the other one undoes the opposite side's event. The
		// mState check limits this to reversing what the last crossing applied.
		if(apart == inTrigger && !outTrigger.isTouched() && mState == EOneWayTriggerState.TOUCHOUT){
			RunInEvent();
			return;
		}
		if(apart == outTrigger && !inTrigger.isTouched()&& mState == EOneWayTriggerState.TOUCHIN){
			RunOutEvent();
			return;
		}
	}

	void RunInEvent(){
		mState = EOneWayTriggerState.TOUCHIN;

		if(holdLastMoveDirection)
		{
			LocalPlayer.GetInstance().InputController.CameraDirectionChangeModify();
		}

		// The camera's current combat-change flag is passed back unchanged. Only the target camera
		// object differs between the two directions.
		TopviewCamera.GetInstance().SetupMoveCameraInfo(InCamera,speed,rotSpeed,time,TopviewCamera.GetInstance().isChangeToCombat);
		if(noMoreUseCombatCameraIn)
		{
			TopviewCamera.GetInstance().isCameraZoomCheck = false;
		}else{
			TopviewCamera.GetInstance().isCameraZoomCheck = true;

		}
	}

	void RunOutEvent(){
		if(holdLastMoveDirection)
		{
			LocalPlayer.GetInstance().InputController.CameraDirectionChangeModify();
		}
			mState = EOneWayTriggerState.TOUCHOUT;
		TopviewCamera.GetInstance().SetupMoveCameraInfo(OutCamera,speed,rotSpeed,time,TopviewCamera.GetInstance().isChangeToCombat);
		if(noMoreUseCombatCameraOut)
		{
			TopviewCamera.GetInstance().isCameraZoomCheck = false;
		}else{
			TopviewCamera.GetInstance().isCameraZoomCheck = true;

		}
	}

}
