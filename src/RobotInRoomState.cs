/*
 * NextState takes no action, so a robot in this state sends nothing.
 */
using UnityEngine;

public class RobotInRoomState : RobotState
{
    public override void NextState(Robot robot)
    {
    }
}
