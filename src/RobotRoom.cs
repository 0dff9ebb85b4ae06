/// <summary>
/// Pairs a room's short id with its state, as returned by FindIdleRoom.
/// </summary>
public class RobotRoom
{
    public short roomID;
    public RobotRoomState rrState;
}
