/*
 * Turns the Fire1 button into a fire flag on the local player's input controller.
 */
using UnityEngine;

public class RightJoystickManage : MonoBehaviour {
	private LocalPlayer mLocalPlayer;

    private bool  mClearNextFrame;
        private void  Start (){
            mLocalPlayer = LocalPlayer.GetInstance();
        }
        private void  Update (){
            if (mLocalPlayer.InputController == null)
            {
                return;
            }
            // The flag is cleared at the start of every Update, so a press sets it for that frame
            // and a later Update clears it again.
            mLocalPlayer.InputController.inputInfo.fire = false;
            if (Input.GetButtonDown("Fire1"))
            {
                OnPress(true);
            }
        }

        private void  OnPress ( bool isPressed   ){
            if (isPressed && mLocalPlayer.InputController != null)
            {
                mLocalPlayer.InputController.inputInfo.fire = true;
            }
        }
}
