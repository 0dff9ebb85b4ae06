using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static Scene;

public class NetworkTests
{
	static NetworkManager Connect(TcpListener listener, out TcpClient server)
	{
		listener.Start();
		NetworkManager network = new NetworkManager("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		System.Threading.Tasks.Task<TcpClient> accept = listener.AcceptTcpClientAsync();
		Assert.True(accept.Wait(5000));
		server = accept.Result;
		return network;
	}

	// A started game with a first-time profile, as GameLauncher leaves it.
	static void NewProfile()
	{
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "NetworkTests", System.Guid.NewGuid().ToString("N"));
		GameObject config = Kept(GameWorld.CONFIG_OBJECT);
		CreatureParameter param = config.AddComponent<CreatureParameter>();
		param.m_Experiences = new Experience[CreatureParameter.MAX_LEVEL];
		for (int i = 0; i < param.m_Experiences.Length; i++)
		{
			param.m_Experiences[i] = new Experience();
		}
		config.AddComponent<FightConfig>().HP = 100;
		config.AddComponent<OnlineParameters>();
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

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The menu's online panel, as the player enters multiplayer: logged in to the game server
	// stand-in (on a free port, set in the settings for this test only), the room list showing
	// the room that robot 0 made, then that room joined through its join button (robot 0 starts
	// the game once its room is full). A load-test robot is the other player: two clients of the
	// game can't share one process.
	class Online : System.IDisposable
	{
		public GameServer server = GameServer.Start(0);
		public Robot robot;
		public UIRoomList roomList;
		public UIPlayerList playerList;
		public UIMultiplayerPanel panel;
		public UIMsg message;
		public UIMsgButton ok;
		public RemotePlayer other;

		public Online() : this(false, Mode.CatchFlag)
		{
		}

		// Hosting: the player makes the room (as the create-room panel sends it), robot 1 joins it,
		// and the player starts the game with the player list's start button.
		public Online(bool hosting, Mode mode)
		{
			try
			{
				Enter(hosting, mode);
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		void Enter(bool hosting, Mode mode)
		{
			NewProfile();
			// What GameLauncher leaves for every scene: the game logic and the frame driver.
			Kept("GameLauncher");
			Kept("GameLogic").AddComponent<GameLogic>();
			Kept("GameMain").AddComponent<MainScript>().Init();
			Resources.RegisterPrefab("UI/AchievementPopup", typeof(UIAchievementPopup));
			Resources.RegisterPrefab("IAP/IAP", typeof(ZombieIAP));
			HUDManager.GetInstance().Init();
			GameApp.GetInstance().UUID = "device-1";
			GameApp.GetInstance().GetUserState().SetRoleName("Ann");
			SceneConfig.GetSceneConfig().SetDownloadStatus((int)SeparateLevel.lv1, SceneConfig.DATA_NORMAL);
			GameApp.GetInstance().GetGlobalState().UnlockLevel = true; // multiplayer bought, by the test's own call
			new GameObject("LoadingNet").AddComponent<UILoadingNet>();
			new GameObject("GameAudio").AddComponent<AudioManager>();
			SetGameServerPort(server.Port);
			robot = new Robot(hosting ? 1 : 0, "127.0.0.1", server.Port);
			// The menu: pages, and the online panel with its room list (rows made from a room
			// template) and the joined room's player list.
			PageSwitch pages = OnlineMenu(out roomList, out playerList, null);
			NetworkSwitch networkSwitch = new GameObject("Online").AddComponent<NetworkSwitch>();
			pages.StartPage = Hidden("Start").AddComponent<StartSwitchManage>();
			// The message boxes: the warning popup and the one that asks, with its OK button.
			Fill(new GameObject("MessageBox").AddComponent<UIMessageBox>());
			GameObject box = Hidden("AndroidMessageBox");
			message = Child(box, "Msg").AddComponent<UIMsg>();
			message.m_Information = Child(message.gameObject, "Text").AddComponent<UILabel>();
			ok = Child(message.gameObject, "OK").AddComponent<UIMsgButton>();
			ok.m_UIMsg = message;
			box.AddComponent<UIMsgBox>();
			box.SetActive(true);

			if (hosting)
			{
				pages.HandleMessage(PageMessage.PageMulti_MultiPlayerMode, null);
				networkSwitch.SendMessage("OnClick");
				Pump(() => Lobby.GetInstance().GetChannelID() > 0, robot);
				GameApp.GetInstance().GetNetworkManager().SendRequest(new CreateRoomRequest("Ann's room", -1, 2, false, (int)mode, 0, 1, 500, 0, 11, string.Empty, 0, 0, 10, 0, 0, 0));
				GameApp.GetInstance().GetGameMode().ModePlay = mode; // the mode the panel was set to
				Pump(() => playerList.m_playerInfoB.activeSelf, robot);
				UICamera.Notify(playerList.m_startGame, "OnClick", null);
				return;
			}
			Pump(() => robot.GetState() == robot.masterInRoomState, robot);
			pages.HandleMessage(PageMessage.PageMulti_MultiPlayerMode, null);
			networkSwitch.SendMessage("OnClick");
			Pump(() => roomList.GetCurRoom() != null, robot);
			UICamera.Notify(roomList.m_join, "OnClick", null);
			Pump(() => playerList.m_playerInfoB.activeSelf, robot);
		}

		// Once the game is started, the client goes to the battle level, which is built here as
		// the scene holds it: the HUD's parts, the player's body with its bones, the avatar
		// template, the bomb slots, the level's settings and spawn points, the camera and the
		// player's spawn point, whose Awake starts the battle.
		public void EnterBattle()
		{
			Pump(() => Application.loadedLevelName == "Loading", robot);
			GameObject hud = Hidden("HUD");
			InGameHUD parts = hud.AddComponent<InGameHUD>();
			parts.MultiplayerPanel = Child(hud, "MultiplayerPanel");
			panel = Fill(parts.MultiplayerPanel.AddComponent<UIMultiplayerPanel>(), 1);
			panel.mpInGameMessage.gameObject.AddComponent<UILabel>();
			panel.matchTimer.gameObject.AddComponent<UILabel>();
			panel.ZombieFlagHint.SetActive(false);
			panel.matchResult.SetActive(false);
			parts.BuffIcon = Child(hud, "BuffIcon");
			Child(parts.BuffIcon, "Num").AddComponent<UILabel>();
			parts.MoveStick = Child(hud, "MoveStick");
			parts.MoveStick.AddComponent<MoveStick>();
			parts.PlayerSkillButton = Child(hud, "SkillButton");
			parts.PlayerSkillButton.AddComponent<UIButtonSkill>().Icon = parts.PlayerSkillButton.AddComponent<UISprite>();
			parts.BombIcon = Child(Child(hud, "Bomb"), "Icon").AddComponent<UISprite>();
			parts.HpBottleNum = Child(hud, "HpBottles").AddComponent<UILabel>();
			parts.reviveBottleNum = Child(hud, "ReviveBottles").AddComponent<UILabel>();
			parts.PlayerPortrait = Child(hud, "Portrait");
			Child(parts.PlayerPortrait, "Hp").AddComponent<UIFilledSprite>();
			Child(parts.PlayerPortrait, "HpNum").AddComponent<UILabel>();
			parts.AssistantPortrait = new GameObject[] { Child(hud, "Assistant1"), Child(hud, "Assistant2") };
			foreach (GameObject portrait in new GameObject[] { parts.PlayerPortrait, parts.AssistantPortrait[0], parts.AssistantPortrait[1] })
			{
				Fill(portrait.AddComponent<UIDangerous>());
			}
			parts.PlayerDeadPopup = Child(hud, "DeadPopup").AddComponent<HudPopup>();
			parts.HintsFolder = Child(hud, "Hints");
			parts.mComboManage = Fill(Child(hud, "Combo").AddComponent<ComboManage>());
			parts.Compass = Child(hud, "Compass");
			GameObject floating = new GameObject("FloatingText");
			floating.AddComponent<UILabel>();
			floating.AddComponent<UIScreenText>();
			parts.ScreenText = new GameObject[(int)HUDManager.EScreen2DText.WEAPON + 1];
			for (int i = 0; i < parts.ScreenText.Length; i++)
			{
				parts.ScreenText[i] = floating;
			}
			parts.RemotePlayerName = Hidden("NameTemplate");
			parts.RemotePlayerName.AddComponent<UILabel>();
			hud.AddComponent<UIRoot>();
			hud.SetActive(true);
			string fighterPath = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, -1);
			Resources.RegisterPrefab(fighterPath, typeof(Animator), typeof(CharacterController));
			GameObject fighter = (GameObject)Resources.Load(fighterPath);
			foreach (string bone in new string[] { "HeadName", "Position1", "Position2" })
			{
				Child(fighter, bone);
			}
			GameObject weapon = Child(fighter, "Weapon");
			weapon.layer = PhysicsLayer.PLAYER_WEAPON;
			weapon.AddComponent<SphereCollider>();
			// The catch-flag avatar that the flag holder turns into.
			GameObject players = Hidden("AllPlayerConfig");
			AllPlayerConfig avatars = players.AddComponent<AllPlayerConfig>();
			avatars.m_OnlinePlayer = (GameObject)Object.Instantiate(fighter);
			avatars.m_Player_spform1 = avatars.m_Player_spform2 = avatars.m_Player_spform3 = Child(players, "SkillForm");
			players.SetActive(true);
			GameObject events = new GameObject("EventParams");
			events.tag = "EventParams";
			events.AddComponent<EventParameter>().m_WaveParams = new System.Collections.Generic.List<WaveParam>();
			new GameObject("LevelSetting").AddComponent<LevelSetting>();
			GameObject points = new GameObject("PlayerSpawnPoints");
			Child(points, "SP_0");
			Child(points, "SP_1").transform.position = new Vector3(20, 0, 0);
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<CharacterController>();
			camera.transform.position = new Vector3(0, 10, -10);
			Resources.RegisterPrefab("Loot/ZombieFlag", typeof(ZombieFlag));
			Resources.RegisterPrefab(PrefabName.LOOT_VENUS, typeof(LootVenus));
			GameObject slots = Hidden("BombSlots");
			Child(slots, "Slot0").transform.position = new Vector3(10, 0, 0);
			slots.AddComponent<BombSlotManager>().m_numInWave = 0;
			slots.SetActive(true);
			new GameObject("PlayerSpawn").AddComponent<PlayerSpawnScript>();
			other = GameWorld.GetInstance().GetRemotePlayers()[0];
		}

		public void Dispose()
		{
			GameApp.GetInstance().CloseConnectionGameServer();
			if (robot != null)
			{
				robot.network.Close();
			}
			server.Stop();
		}
	}

	[Fact]
	public void EnteringMultiplayerLogsInListsTheRobotsRoomAndJoinsIt()
	{
		using (Online online = new Online())
		{
			Assert.Equal("Robot0's room", online.roomList.GetCurRoom().getRoomName());
			Assert.Equal(online.roomList.GetCurRoom().getRoomID(), Lobby.GetInstance().GetCurrentRoomID());
			Assert.False(Lobby.GetInstance().IsMasterPlayer);
			Assert.Equal("Robot0's room", online.playerList.m_roomName.text);
			Assert.Equal(1, GameWorld.GetInstance().GetRemotePlayerCount());
		}
	}

	[Fact]
	public void TheBattleStartsAfterTheReadyHandshakeAndItsCountdown()
	{
		using (Online online = new Online())
		{
			online.EnterBattle();
			UILabel message = online.panel.mpInGameMessage.GetComponent<UILabel>();
			Pump(() => TimeManager.GetInstance().IsSyncStarted(), online.robot);
			Assert.Equal(LocalizationManager.GetInstance().GetString("BUTTON_WAIT"), message.text);
			Assert.False(LocalPlayer.GetInstance().mCheckHitTimers.ContainsKey(online.other));

			Pump(() => message.text != LocalizationManager.GetInstance().GetString("BUTTON_WAIT"), online.robot);
			Assert.True(message.gameObject.activeSelf);
			Pump(() => LocalPlayer.GetInstance().mCheckHitTimers.ContainsKey(online.other), online.robot);
			Assert.True(online.other.mCheckHitTimers.ContainsKey(LocalPlayer.GetInstance()));
			Assert.False(message.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AnotherPlayersRelayedMovesCarryItsBodyThere()
	{
		using (Online online = new Online())
		{
			online.EnterBattle();
			Pump(() => TimeManager.GetInstance().NetworkTimeSynchronized, online.robot);
			// The robot's player as its own client sends it: its body walked to (6, 0, 8).
			Player walker = new Player();
			walker.SetObject(new GameObject("RobotBody"));
			walker.SetUserID(online.robot.channelID);
			walker.SetPosition(new Vector3(6, 0, 8));
			online.robot.network.SendRequest(new SendTransformStateRequest(walker));

			Pump(() => Vector3.Distance(online.other.GetPosition(), new Vector3(6, 0, 8)) < 0.1f, online.robot);
		}
	}

	[Fact]
	public void ABombThrownByAnotherPlayerShowsAndReachesItsTarget()
	{
		using (Online online = new Online())
		{
			online.EnterBattle();
			// The robot's player throws a stun bomb, as its own client sends it.
			ThrowBombRequest request = new ThrowBombRequest();
			request.channelId = online.robot.channelID;
			request.DamageType = (byte)DamageType.Damage_Stun;
			request.Direction = new Vector3(1, 0, 0);
			request.TargetPosition = online.other.GetPosition() + new Vector3(4, 0, 0);
			online.robot.network.SendRequest(request);

			Pump(() => BombSlotManager.sInstance.GetBombById(-1).GetObject() != null, online.robot);
			Bomb bomb = BombSlotManager.sInstance.GetBombById(-1);
			Assert.Equal(DamageType.Damage_Stun, bomb.mDamageType);
			Pump(() => Mathf.Abs(bomb.GetPosition().x - request.TargetPosition.x) < 0.1f && Mathf.Abs(bomb.GetPosition().z - request.TargetPosition.z) < 0.1f, online.robot);
		}
	}

	[Fact]
	public void ALostConnectionShowsTheDisconnectMessageWhoseOkLeavesTheLobby()
	{
		using (Online online = new Online())
		{
			online.server.Stop();
			Pump(() => online.message.gameObject.activeSelf, online.robot);
			Assert.Equal(LocalizationManager.GetInstance().GetString("MSG_DISCONNECTION"), online.message.m_Information.text);

			online.ok.SendMessage("OnClick");
			Engine.Step();
			Assert.False(online.message.gameObject.activeSelf);
			Assert.True(PageSwitch.GetInstance().StartPage.gameObject.activeSelf);
			Assert.False(PageSwitch.GetInstance().MultiPlayerPage.gameObject.activeSelf);
		}
	}

	[Fact]
	public void LeavingTheRoomTakesThePlayerOutOfItAndBackToTheRoomList()
	{
		using (Online online = new Online())
		{
			online.robot.maxPlayer = 3; // the robot's room is not started
			Pump(() => online.robot.joinedPlayer == 2, online.robot);
			UICamera.Notify(online.playerList.m_cancel, "OnClick", null);
			Pump(() => online.robot.joinedPlayer == 1, online.robot);
			Assert.Equal(-1, Lobby.GetInstance().GetCurrentRoomID());
			Assert.True(online.roomList.gameObject.activeSelf);
			Assert.False(online.playerList.gameObject.activeSelf);
		}
	}

	[Fact]
	public void InACatchFlagRoundThePlayerWhoTakesTheFlagBecomesHugeAndEveryonesEnemy()
	{
		using (Online online = new Online(true, Mode.CatchFlag))
		{
			online.EnterBattle();
			Pump(() => online.panel.ZombieFlagHint.activeSelf, online.robot);
			LocalPlayer.GetInstance().SetPosition(new Vector3(10, 0, 0));
			Pump(() => Lobby.GetInstance().FlagPlayerID == Lobby.GetInstance().GetChannelID(), online.robot);
			Assert.False(online.panel.ZombieFlagHint.activeSelf);
			Assert.True(LocalPlayer.GetInstance().mCheckHitTimers.ContainsKey(online.other));
		}
	}

	[Fact]
	public void TheMatchEndsWhenTheHugePlayersVenusReachTheGoalAndShowsTheRankedResults()
	{
		using (Online online = new Online(true, Mode.CatchFlag))
		{
			online.EnterBattle();
			online.panel.resultItems = new UIRoundVenus[] { Fill(Child(online.panel.matchResult, "First").AddComponent<UIRoundVenus>()), Fill(Child(online.panel.matchResult, "Second").AddComponent<UIRoundVenus>()) };
			Pump(() => online.panel.ZombieFlagHint.activeSelf, online.robot);
			LocalPlayer.GetInstance().SetPosition(new Vector3(10, 0, 0));
			// Huge, the player earns venus as time goes (SendVenusNum) until the server ends the match.
			Pump(() => online.panel.matchResult.activeSelf, online.robot);
			Assert.Equal(LocalPlayer.GetInstance().GetDisplayName(), online.panel.resultItems[0].name.text);
			Assert.True(int.Parse(online.panel.resultItems[0].venus.text) >= 40);
			Assert.Equal(online.other.GetDisplayName(), online.panel.resultItems[1].name.text);
			Assert.Equal("0", online.panel.resultItems[1].venus.text);
			Assert.Empty(LocalPlayer.GetInstance().mCheckHitTimers);
		}
	}

	[Fact]
	public void InAFreeForAllRoundAKilledPlayerIsRebornAfterTheCountdownInvincibleAndAwayFromItsKiller()
	{
		using (Online online = new Online(true, Mode.FreeForAll))
		{
			LocalizationManager.GetInstance().currentLanguage = SystemLanguage.English;
			online.EnterBattle();
			LocalPlayer me = LocalPlayer.GetInstance();
			Pump(() => me.mCheckHitTimers.ContainsKey(online.other), online.robot);
			// Away from its spawn point, the robot's player deals the player a deadly blow, as its own
			// client reports it.
			me.SetPosition(new Vector3(10, 0, 0));
			online.robot.network.SendRequest(new PlayerHitPlayerRequest(online.other, me, 500, 255, false, Vector3.zero, new DamageProperty()));
			Pump(() => !me.InPlayingState(), online.robot);
			Assert.True(online.panel.rebirthCountDow.gameObject.activeSelf);
			Pump(() => me.InPlayingState(), online.robot);
			Assert.Contains(online.other.GetDisplayName(), online.panel.rebirthCountDow.m_textLabel.GetComponent<UILabel>().text);
			Assert.Equal(me.MaxHp, me.Hp);
			Assert.True(me.IsInvincible);
			// Reborn at the spawn point farthest from the robot's player, which stands at its seat's.
			Assert.Equal(new Vector3(20, 0, 0), online.other.GetPosition());
			Assert.Equal(Vector3.zero, me.GetPosition());
		}
	}
}
