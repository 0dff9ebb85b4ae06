/// <summary>
/// Holds a task id set by the constructor; USER_LOGIN30 and JOIN_ROOM are the two predefined ids.
/// </summary>
public class RobotTask
{
    public const int USER_LOGIN30 = 100;
    public const int JOIN_ROOM = 101;

    public int taskID;

    public RobotTask(int id)
    {
        taskID = id;
    }
}
