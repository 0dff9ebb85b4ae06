/*
 * Holds four integer robot counters and has no logic of its own.
 */
using UnityEngine;

public class RobotStatistics
{
    public int robotLoginNumber;
    public int robotInGameNumber;
    public int robotInRoomWaitingNumber;
    public int robotIdleNumber;
}
