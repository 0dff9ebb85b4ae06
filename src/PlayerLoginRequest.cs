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

	public PlayerLoginRequest()
	{
		requestID = (short)ENetworkCommand.GC_Login;
	}

	public override byte[] GetBody()
	{
		BytesBuffer bb = new BytesBuffer(256);
		bb.AddString(userName);
		bb.AddString(passWord);
		bb.AddString(version);
		bb.AddString(GameApp.GetInstance().GetUserState().GetRoleName());
		bb.AddInt(hp);
		bb.AddInt(atk);
		bb.AddInt(def);
		bb.AddInt(mithril);
		bb.AddInt(diffMithirl);
		RemoteSerializedPlayer.UploadData(bb, GameWorld.GetInstance().GetSerializedPlayer());
		for (int i = 0; i < Global.MAX_ASSISTANT_NUM; i++)
		{
			RemoteSerializedAssistant.UploadData(bb, GameWorld.GetInstance().GetAssistantFighting(i));
		}
		return bb.GetBytes();
	}
}
