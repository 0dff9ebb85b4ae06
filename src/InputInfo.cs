using UnityEngine;

// The player's input of one frame, filled by InputController.
public class InputInfo
{
    public bool moving;
    public bool fire;
    public bool jumpDown;
    public Vector3 moveDirection;
    public EMoveDirection dir;
}
