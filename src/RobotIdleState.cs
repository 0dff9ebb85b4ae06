/*
 * Makes an idle robot act once its wait has passed: a robot with an even id creates a room after a
 * random 10 to 15 seconds, and one with an odd id tries to join an idle room after one second.
 * After either attempt the state timer restarts, so the robot tries again on the same schedule
 * while it stays in this state.
 */
using UnityEngine;

public class RobotIdleState : RobotState
{
    public override void NextState(Robot robot)
    {
        float waitTime = Random.Range(10f, 15f);
        // Even ids keep the random wait; odd ids replace it with 1 second.
        if (robot.id % 2 == 0 ) //0,2,4,6,8
            
        {
            
        }
        else
        {
            waitTime = 1.0f;
        }

        if (GetInStateTime() > waitTime)
        {
            if (robot.id % 2 == 0) //0,2,4,6,8
            {
                robot.sendingCreatingRoomRequest = true;
                CreateRoomRequest request = new CreateRoomRequest(robot.userName + "'s room",
                                        -1, 2,
                                        false, 0, 0, 1, 500, 0, 11, string.Empty, 0, 0, 
                                        10,
										0,
                                        0,
	                                    0
									);
                robot.network.SendRequest(request);
            }
            else
            {
                robot.sendingJoingRequest = true;
                RobotRoom type = robot.uiScript.FindIdleRoom();
                // If no idle room is found, no request is sent, but the flag is already set and
                // the timer still restarts.
                if (type != null)
                {
                    byte role = 1;
                    JoinRoomRequest request = new JoinRoomRequest(type.roomID, role, 500);
                    robot.network.SendRequest(request);
                }
            }
            EnterStateTime = Time.time;
        }
    }
}
