/*
 * On start, hands this object's local x and y to the local player's input controller as the centre
 * of the left or right thumb stick, chosen by type.
 */
using UnityEngine;

public class FireHUD : MonoBehaviour {
    public EJoyStickType				type;
				
	void  Start (){
        if (type == EJoyStickType.LeftStick)
        {
            Vector2 centeralScreenPos = new Vector2(transform.localPosition.x, transform.localPosition.y);
            LocalPlayer.GetInstance().InputController.ThumbCenterToScreen = centeralScreenPos;
        }
        else if (type == EJoyStickType.RightStick)
        {
            // The right stick's x is stored from the right screen edge, so Screen.width is added:
            // width 1280 with x -150 gives 1130.
            Vector2 centeralScreenPos = new Vector2(Screen.width + transform.localPosition.x, transform.localPosition.y);
            LocalPlayer.GetInstance().InputController.ShootThumbCenterToScreen = centeralScreenPos;
        }
	}
}
