/*
 * GetInStateTime gives the seconds since EnterStateTime, which the subclasses reset to restart a
 * wait.
 */
using UnityEngine;

public abstract class RobotState
{
    public float EnterStateTime;

    public abstract void NextState(Robot robot);

    public float GetInStateTime()
    {
        return Time.time - EnterStateTime;
    }


}
