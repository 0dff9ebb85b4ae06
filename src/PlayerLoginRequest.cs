/// <summary>
/// Logs in with the device id. The body also uploads what the other players in a room are shown:
/// the role name, the player's data and the fighting assistants (the layout that
/// RemoteSerializedPlayer and RemoteSerializedAssistant read back from PlayerInfo).
/// </summary>
public class PlayerLoginRequest : Request
{
	public string userName;
	public string passWord;
	public string version;
	public int hp;
	public int atk;
	public int def;
	public int mithril;
	public int diffMithirl;
	// What the others are shown: the device's role name, player and fighting assistants; a robot
	// sets its own.
	public string roleName;
	public SerializedPlayer player;
	public SerializedAssistant[] assistants = new SerializedAssistant[Global.MAX_ASSISTANT_NUM];

	public PlayerLoginRequest()
	{
		requestID = (short)ENetworkCommand.GC_Login;
		roleName = GameApp.GetInstance().GetUserState().GetRoleName();
		player = GameWorld.GetInstance().GetSerializedPlayer();
		for (int i = 0; i < Global.MAX_ASSISTANT_NUM; i++)
		{
			assistants[i] = GameWorld.GetInstance().GetAssistantFighting(i);
		}
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(256);
		bb.AddString(userName);
		bb.AddString(passWord);
		bb.AddString(version);
		bb.AddString(roleName);
		bb.AddInt(hp);
		bb.AddInt(atk);
		bb.AddInt(def);
		bb.AddInt(mithril);
		bb.AddInt(diffMithirl);
		RemoteSerializedPlayer.UploadData(bb, player);
		foreach (SerializedAssistant assistant in assistants)
		{
			RemoteSerializedAssistant.UploadData(bb, assistant);
		}
		return bb.GetBytes();
	}
}
