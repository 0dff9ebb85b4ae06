/*
 * Every four seconds the room owner checks whether the room is full and, if so, sends one
 * start-game request.
 */
using UnityEngine;

public class RobotMasterInRoomState : RobotState
{
    public override void NextState(Robot robot)
    {
        if (GetInStateTime() > 4f)
        {
            // The flag stops repeat sends on later checks.
            if (!robot.sendingStartGameRequest && robot.joinedPlayer == robot.maxPlayer)
            {
                robot.sendingStartGameRequest = true;

                StartGameRequest request = new StartGameRequest();
                robot.network.SendRequest(request);

                Debug.Log("Robot " + robot.userName + " start a game");
            }

            //Revert To Master State
            EnterStateTime = Time.time;
        }
    }
}
