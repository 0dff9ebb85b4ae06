using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	class ThrowBombProbe : ThrowBombResponse
	{
		public int Channel { get { return mChannelId; } }
		public byte Damage { get { return mDamageType; } }
		public Vector3 Direction { get { return mDirection; } }
		public Vector3 Target { get { return mTargetPosition; } }
	}

	static byte[] Body(byte[] frame)
	{
		BytesBuffer bb = new BytesBuffer(frame);
		bb.ReadShort();
		byte[] body = new byte[bb.ReadShort()];
		System.Array.Copy(frame, 4, body, 0, body.Length);
		return body;
	}

	static NetworkManager Connect(TcpListener listener, out TcpClient server)
	{
		listener.Start();
		NetworkManager network = new NetworkManager("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		System.Threading.Tasks.Task<TcpClient> accept = listener.AcceptTcpClientAsync();
		Assert.True(accept.Wait(5000));
		server = accept.Result;
		return network;
	}

	[Fact]
	public void RelayedThrowBombReadsBackTheValuesSent()
	{
		ThrowBombRequest request = new ThrowBombRequest();
		request.channelId = 70000;
		request.DamageType = 3;
		request.Direction = new Vector3(1.5f, -2f, 0.25f);
		request.TargetPosition = new Vector3(-100f, 0f, 3.75f);
		ThrowBombProbe response = new ThrowBombProbe();

		response.ReadData(Body(request.GetBytes()));

		Assert.Equal(70000, response.Channel);
		Assert.Equal(3, response.Damage);
		Assert.Equal(request.Direction, response.Direction);
		Assert.Equal(request.TargetPosition, response.Target);
	}

	[Fact]
	public void UploadEnemyInPointIsFramedWithTheBodyItsRequestReads()
	{
		byte[] frame = new UploadEnemyInPointRequest(3, true, 7).GetBytes();

		Assert.Equal(new byte[] { 0, 137, 0, 3, 3, 1, 7 }, frame);
	}

	[Fact]
	public void FramesGoOutAndAKillReachesItsResponseOnProcessReceivedPackets()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		TcpClient server;
		NetworkManager network = Connect(listener, out server);
		using (server)
		{
			NetworkStream stream = server.GetStream();
			stream.ReadTimeout = 5000;
			network.SendRequest(new PlayerHpChangeRequest(80, 120));
			byte[] frame = new byte[12];
			for (int n = 0, r = 1; n < frame.Length && r > 0; n += r)
			{
				r = stream.Read(frame, n, frame.Length - n);
			}
			BytesBuffer sent = new BytesBuffer(frame);
			Assert.Equal((short)ENetworkCommand.PC_ChangeHp, sent.ReadShort());
			Assert.Equal(8, sent.ReadShort());
			Assert.Equal(80, sent.ReadInt());

			// The server reports that player 7 killed player 42.
			Lobby.GetInstance().SetChannelID(7);
			BytesBuffer reply = new BytesBuffer(13);
			reply.AddShort((short)EResponseID.PlayerKillPlayer);
			reply.AddShort(9);
			reply.AddInt(7);
			reply.AddInt(42);
			reply.AddByte(0);
			stream.Write(reply.GetBytes(), 0, 13);
			for (int i = 0; i < 200 && !Lobby.GetInstance().IsKilledByMe(42); i++)
			{
				Thread.Sleep(10);
				network.ProcessReceivedPackets();
			}
		}
		network.Close();
		listener.Stop();
		Assert.True(Lobby.GetInstance().IsKilledByMe(42));
	}

	// A started game with a first-time profile, as GameLauncher leaves it.
	static void NewProfile()
	{
		Engine.Reset();
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "NetworkTests", System.Guid.NewGuid().ToString("N"));
		GameObject config = new GameObject(GameWorld.CONFIG_OBJECT);
		config.AddComponent<CreatureParameter>();
		config.AddComponent<FightConfig>();
		GameApp.GetInstance().Init();
		GameWorld.GetInstance().Init();
		GameWorld.GetInstance().FirstTimeGameLoad();
		GameWorld.GetInstance().InitLocalPlayer();
	}

	[Fact]
	public void TheServersHpInTheRelayedHitOfMyHitIsTheRemoteVictimsHp()
	{
		NewProfile();
		Lobby.GetInstance().SetChannelID(7);
		LocalPlayer.GetInstance().SetUserID(7);
		RemotePlayer victim = new RemotePlayer();
		victim.SetUserID(9);
		victim.MaxHp = victim.Hp = 100;
		GameWorld.GetInstance().AddRemotePlayer(victim);
		// My 30-damage hit as the server relays it, with the hp it holds for the victim (it was
		// also hit by others): the server's hp wins over 100 - 30.
		PlayerHitPlayerMsg hit = new PlayerHitPlayerMsg { hitter = new NetworkID(7, 0), victim = new NetworkID(9, 0), damage = 30, hp = 45 };
		BytesBuffer body = new BytesBuffer(hit.GetSize());
		hit.Write(body);
		BytesBuffer frame = new BytesBuffer(4 + hit.GetSize());
		frame.AddShort((short)EResponseID.PlayerHitPlayer);
		frame.AddShort((short)body.GetBytes().Length);
		frame.AddBytes(body.GetBytes());

		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		TcpClient server;
		NetworkManager network = Connect(listener, out server);
		using (server)
		{
			server.GetStream().Write(frame.GetBytes(), 0, frame.GetBytes().Length);
			for (int i = 0; i < 200 && victim.Hp == 100; i++)
			{
				Thread.Sleep(10);
				network.ProcessReceivedPackets();
			}
		}
		network.Close();
		listener.Stop();
		Assert.Equal(45, victim.Hp);
	}

	[Fact]
	public void ALostConnectionShowsAsDisconnected()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		TcpClient server;
		NetworkManager network = Connect(listener, out server);
		server.Close();
		listener.Stop();
		for (int i = 0; i < 200 && !network.IsDisconnected; i++)
		{
			Thread.Sleep(10);
		}
		Assert.True(network.IsDisconnected);
		Assert.False(network.IsConnected());
	}
	// A menu component as its prefab holds it: each empty public field gets a child object that
	// carries what the field names (a widget, another component or a plain object).
	static T Fill<T>(T component) where T : Component
	{
		foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
		{
			System.Type type = field.FieldType;
			if (field.IsStatic || (field.GetValue(component) != null && type != typeof(GameObject[])) || !(type == typeof(GameObject) || type == typeof(GameObject[]) || typeof(Component).IsAssignableFrom(type)))
			{
				continue;
			}
			GameObject child = new GameObject(field.Name);
			child.transform.parent = component.transform;
			field.SetValue(component, type == typeof(GameObject) ? child : type == typeof(GameObject[]) ? new GameObject[] { child, child } : (object)child.AddComponent(type));
		}
		return component;
	}

	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// The client's frames as MainScript runs them (the engine's frame, then the received packets),
	// with a load-test robot beside it, until done or 20 s have passed.
	static void Pump(System.Func<bool> done, Robot robot)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < 20)
		{
			Engine.Step();
			if (GameApp.GetInstance().GetNetworkManager() != null)
			{
				GameApp.GetInstance().GetNetworkManager().ProcessReceivedPackets();
			}
			if (robot != null)
			{
				robot.Loop();
			}
			Thread.Sleep(1);
		}
		Assert.True(done());
	}

	[Fact]
	public void EnteringMultiplayerLogsInListsTheRobotsRoomAndJoinsIt()
	{
		NewProfile();
		GameStateController.sInit(null);
		GameApp.GetInstance().UUID = "device-1";
		GameApp.GetInstance().GetUserState().SetRoleName("Ann");
		SceneConfig.GetSceneConfig().SetDownloadStatus((int)SeparateLevel.lv1, SceneConfig.DATA_NORMAL);
		GameApp.GetInstance().GetGlobalState().UnlockLevel = true; // multiplayer bought, by the test's own call
		new GameObject("LoadingNet").AddComponent<UILoadingNet>();
		GameServer server = GameServer.Start(0);
		// The settings' game server port is pointed at the stand-in's free port for this test only.
		System.Reflection.FieldInfo settings = typeof(ServerSettings).GetField("sValues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		ServerSettings.Get("GameServerPort");
		((System.Collections.Generic.Dictionary<string, string>)settings.GetValue(null))["GameServerPort"] = server.Port.ToString();
		Robot robot = new Robot(0, "127.0.0.1", server.Port);
		try
		{
			// The menu: pages, and the online panel with its room list (rows made from a room
			// template) and the joined room's player list.
			GameObject pageRoot = Hidden("PageSwitch");
			PageSwitch pages = pageRoot.AddComponent<PageSwitch>();
			pages.TeamPage = Hidden("Team").AddComponent<TeamSwitchManage>();
			pages.UpgradePage = Hidden("Upgrade").AddComponent<UpgradeSwitchManage>();
			pages.MultiPlayerPage = Hidden("Multi").AddComponent<SwitchMange>();
			pageRoot.SetActive(true);
			UIRoom template = Fill(Hidden("Room").AddComponent<UIRoom>());
			for (int i = 0; i < 4; i++)
			{
				new GameObject("p" + i).transform.parent = template.m_playerNum.transform;
			}
			GameObject rooms = Hidden("RoomList");
			Fill(rooms.AddComponent<MultiPlayerManage>()).Item = template.gameObject;
			UIRoomList roomList = Fill(rooms.AddComponent<UIRoomList>());
			rooms.SetActive(true);
			GameObject players = Hidden("PlayerList");
			UIPlayerList playerList = players.AddComponent<UIPlayerList>();
			playerList.m_playerInfoA = Fill(Hidden("A").AddComponent<UIPlayer>()).gameObject;
			playerList.m_playerInfoB = Fill(Hidden("B").AddComponent<UIPlayer>()).gameObject;
			Fill(playerList);
			UITeam team = new GameObject("Team").AddComponent<UITeam>();
			team.m_roomList = roomList;
			team.m_playerList = players;
			Fill(team);
			NetworkSwitch networkSwitch = new GameObject("Online").AddComponent<NetworkSwitch>();

			Pump(() => robot.GetState() == robot.masterInRoomState, robot);
			pages.HandleMessage(PageMessage.PageMulti_MultiPlayerMode, null);
			networkSwitch.SendMessage("OnClick");
			Pump(() => roomList.GetCurRoom() != null, null);
			Assert.Equal("Robot0's room", roomList.GetCurRoom().getRoomName());

			UICamera.Notify(roomList.m_join, "OnClick", null);
			Pump(() => playerList.m_playerInfoB.activeSelf, null);
			Assert.Equal(roomList.GetCurRoom().getRoomID(), Lobby.GetInstance().GetCurrentRoomID());
			Assert.False(Lobby.GetInstance().IsMasterPlayer);
			Assert.Equal("Robot0's room", playerList.m_roomName.text);
			Assert.Equal(1, GameWorld.GetInstance().GetRemotePlayerCount());
		}
		finally
		{
			GameApp.GetInstance().CloseConnectionGameServer();
			robot.network.Close();
			server.Stop();
		}
	}
}
