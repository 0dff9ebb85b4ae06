using System.Collections.Generic;

/// <summary>
/// The client's place on the game server: its channel id (the user id), the joined room, whether
/// it is the room's master, and who killed whom in the running match.
/// </summary>
public class Lobby
{
	protected static Lobby instance;

	protected int mChannelID = -1;
	protected int mCurrentRoomID = -1;
	protected string mUserName;
	protected Dictionary<int, bool> mPotentialKilled = new Dictionary<int, bool>();

	public bool IsGuest { get; set; }
	public bool NeedRoomData { get; set; }
	// The joined room was already playing: this client comes into a running match.
	public bool IsMidWay { get; set; }
	public bool IsMasterPlayer { get; set; }
	public int FlagPlayerID { get; set; }
	public int WhoKilledMe { get; set; }

	public Lobby()
	{
		FlagPlayerID = -1;
		WhoKilledMe = -1;
	}

	public static Lobby GetInstance()
	{
		if (instance == null)
		{
			instance = new Lobby();
		}
		return instance;
	}

	public int GetChannelID()
	{
		return mChannelID;
	}

	public void SetChannelID(int channelID)
	{
		mChannelID = channelID;
	}

	public string GetUserName()
	{
		return mUserName;
	}

	public void SetUserName(string name)
	{
		mUserName = name;
	}

	public int GetCurrentRoomID()
	{
		return mCurrentRoomID;
	}

	public void SetCurrentRoomID(int roomID)
	{
		mCurrentRoomID = roomID;
	}

	/// <summary>
	/// Remembers a killed player until its death is reported, and whether this client killed it.
	/// </summary>
	public void AddPotentialKilledOne(int playerId, bool killedByMe)
	{
		mPotentialKilled[playerId] = killedByMe;
	}

	public bool IsKilledByMe(int playerId)
	{
		bool killedByMe;
		return mPotentialKilled.TryGetValue(playerId, out killedByMe) && killedByMe;
	}

	public void CleanPotentialKilledList()
	{
		mPotentialKilled.Clear();
	}
}
