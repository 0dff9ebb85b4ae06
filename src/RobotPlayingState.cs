/*
 * Sends input and spawns enemies only when sendingTimer is ready, while movement, the time loop
 * and enemy updates run on every call.
 */
using UnityEngine;

public class RobotPlayingState : RobotState
{
    public override void NextState(Robot robot)
    {
        if (robot.sendingTimer.Ready())
        {
            robot.SendInput();

            robot.SpawnEnemy();

            robot.sendingTimer.Do();
        }

        robot.Move();

        robot.timeMgr.RobotLoop(robot.network);

        robot.UpdateEnemy();

        float exitTime = Random.Range(40f, 80f);
    }
}
