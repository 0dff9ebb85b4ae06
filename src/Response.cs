/// <summary>
/// A message from the game server. NetworkManager makes one per received frame from its id
/// (EResponseID), passes it the body, then runs ProcessLogic on the main thread (or
/// ProcessRobotLogic for a robot's connection).
/// </summary>
public abstract class Response
{
	public virtual void ReadData(byte[] data)
	{
	}

	public virtual void ProcessLogic()
	{
	}

	public virtual void ProcessRobotLogic(Robot robot)
	{
	}
}
