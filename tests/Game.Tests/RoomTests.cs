using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Online rooms from the lobby: a player's own room, the robots' start, the kill texts.
public class RoomTests : System.IDisposable
{
	GameServer mServer;
	List<Robot> mRobots = new List<Robot>();
	UIRoomList mRoomList;
	UIPlayerList mPlayerList;
	UICreateRoom mPanel;

	// A started game with a first-time profile named Ann, as GameLauncher leaves it, and the game
	// server stand-in on a free port as the settings' game server, for this test only.
	void StartGame()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "RoomTests", System.Guid.NewGuid().ToString("N"));
		LocalizationManager.GetInstance().currentLanguage = SystemLanguage.Chinese;
		GameObject config = new GameObject(GameWorld.CONFIG_OBJECT);
		config.AddComponent<CreatureParameter>();
		config.AddComponent<FightConfig>();
		new GameObject("GameAudio").AddComponent<AudioManager>();
		GameApp.GetInstance().Init();
		GameWorld.GetInstance().Init();
		GameWorld.GetInstance().FirstTimeGameLoad();
		GameWorld.GetInstance().InitLocalPlayer();
		GameApp.GetInstance().UUID = "device-1";
		GameApp.GetInstance().GetUserState().SetRoleName("Ann");
		mServer = GameServer.Start(0);
		SetGameServerPort(mServer.Port);
	}

	public void Dispose()
	{
		GameApp.GetInstance().CloseConnectionGameServer();
		foreach (Robot robot in mRobots)
		{
			robot.network.Close();
		}
		mServer.Stop();
	}

	// The online menu (its room list, player list and create-room panel) entered from the
	// multiplayer page: the player logs in and the room list comes.
	void EnterLobby()
	{
		GameStateController.sInit(null);
		SceneConfig.GetSceneConfig().SetDownloadStatus((int)SeparateLevel.lv1, SceneConfig.DATA_NORMAL);
		GameApp.GetInstance().GetGlobalState().UnlockLevel = true; // multiplayer bought, by the test's own call
		new GameObject("LoadingNet").AddComponent<UILoadingNet>();
		mPanel = Fill(Hidden("CreateRoom").AddComponent<UICreateRoom>());
		PageSwitch pages = OnlineMenu(out mRoomList, out mPlayerList, mPanel.gameObject);
		NetworkSwitch networkSwitch = new GameObject("Online").AddComponent<NetworkSwitch>();
		Lobby.GetInstance().SetChannelID(-1);
		pages.HandleMessage(PageMessage.PageMulti_MultiPlayerMode, null);
		networkSwitch.SendMessage("OnClick");
		Pump(() => Lobby.GetInstance().GetChannelID() > 0, mRobots.ToArray());
	}

	// The create-room panel opened from the room list, the mode checked (free for all or not),
	// then its create button.
	void CreateRoom(bool freeForAll)
	{
		UICamera.Notify(mRoomList.m_createRoomBtn, "OnClick", null);
		Engine.Step();
		if (mPanel.m_freeForAll.isChecked != freeForAll)
		{
			mPanel.m_freeForAll.SendMessage("OnClick");
		}
		UICamera.Notify(mPanel.m_create, "OnClick", null);
		Pump(() => mPlayerList.gameObject.activeSelf, mRobots.ToArray());
	}

	[Fact]
	public void APlayerCreatesARoomARobotJoinsItAndTheMatchStarts()
	{
		StartGame();
		EnterLobby();
		CreateRoom(false);
		Assert.False(mPanel.gameObject.activeSelf);
		Assert.True(Lobby.GetInstance().IsMasterPlayer);

		Robot robot = new Robot(1, "127.0.0.1", mServer.Port);
		mRobots.Add(robot);
		// The start button comes with the join, which the robot hears in its own next loop.
		Pump(() => mPlayerList.m_startGame.activeSelf && robot.GetState() == robot.inRoomState, mRobots.ToArray());
		Assert.Equal(robot.inRoomState, robot.GetState());
		Assert.Equal("Robot1", GameWorld.GetInstance().GetRemotePlayerByUserID(robot.channelID).GetDisplayName());

		UICamera.Notify(mPlayerList.m_startGame, "OnClick", null);
		Pump(() => Application.loadedLevelName == "Loading" && robot.GetState() == robot.playingState, mRobots.ToArray());
		Pump(() => robot.timeMgr.NetworkTimeSynchronized, mRobots.ToArray());
	}

	[Fact]
	public void TheCreatorPlaysTheModeAndShowsTheTitleOfTheRoomItCreated()
	{
		StartGame();
		// A robot's catch-flag room stands first in the list, so the list selects it.
		Robot robot = new Robot(0, "127.0.0.1", mServer.Port);
		mRobots.Add(robot);
		Pump(() => robot.GetState() == robot.masterInRoomState, mRobots.ToArray());
		EnterLobby();
		Pump(() => mRoomList.GetCurRoom() != null, mRobots.ToArray());
		Assert.Equal("Robot0's room", Lobby.GetInstance().GetUserName());

		CreateRoom(true);

		Assert.Equal(Mode.FreeForAll, GameApp.GetInstance().GetGameMode().ModePlay);
		Assert.Equal("Ann's room", mPlayerList.m_roomName.text);
	}

	[Fact]
	public void TheRankPageListsTheRanksTheServerAnswersAndTheOldRowsGoWhenItOpensAgain()
	{
		StartGame();
		Robot robot = new Robot(0, "127.0.0.1", mServer.Port);
		mRobots.Add(robot);
		Pump(() => robot.channelID > 0, mRobots.ToArray());
		EnterLobby();
		// The rank page: its rows' grid in a draggable panel, the row template and the player's own line.
		UILeaderbard board = Fill(UITeam.m_instance.m_leaderboard.AddComponent<UILeaderbard>());
		board.gameObject.AddComponent<UIPanel>();
		board.gameObject.AddComponent<UIDraggablePanel>();
		Fill(board.rankItem.AddComponent<UIRank>());
		UIRank mine = Fill(board.mineRank.AddComponent<UIRank>());

		// A double tap on the leaderboard button, then back to the rooms and to the ranks again.
		UICamera.Notify(mRoomList.m_leaderboardBtn, "OnClick", null);
		UICamera.Notify(mRoomList.m_leaderboardBtn, "OnClick", null);
		Pump(() => mine.name.text == "Ann", mRobots.ToArray());
		Assert.False(mRoomList.gameObject.activeSelf);
		GameObject row = board.grid.transform.GetChild(0).gameObject;
		UICamera.Notify(board.backButton, "OnClick", null);
		UICamera.Notify(mRoomList.m_leaderboardBtn, "OnClick", null);
		Pump(() => row == null && board.grid.GetComponentsInChildren<UIRank>().Length == 2, mRobots.ToArray());
		Engine.Step();

		// Neither has played yet: both at score 0, in the order they logged in.
		UIRank[] rows = board.grid.GetComponentsInChildren<UIRank>();
		Assert.Equal(new[] { "Robot0", "Ann" }, rows.Select(r => r.name.text));
		Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.randId.text));
		Assert.Equal("2", mine.randId.text);
	}

	// The robot opens a room as its idle state does, and waits for the server's answer.
	void OpenRoom(Robot robot, string name)
	{
		robot.sendingCreatingRoomRequest = true;
		robot.network.SendRequest(new CreateRoomRequest(name, -1, 2, false, 0, 0, 1, 500, 0, 11, string.Empty, 0, 0, 10, 0, 0, 0));
		Pump(() => !robot.sendingCreatingRoomRequest, mRobots.ToArray());
	}

	[Fact]
	public void ARefreshedListThatLacksTheChosenRoomChoosesItsFirstRoom()
	{
		StartGame();
		Robot robot = new Robot(0, "127.0.0.1", mServer.Port);
		mRobots.Add(robot);
		Pump(() => robot.channelID > 0, mRobots.ToArray());
		OpenRoom(robot, "Robot0's room");
		EnterLobby();
		Pump(() => mRoomList.GetCurRoom() != null, mRobots.ToArray());

		// A new room of the robot's closes its first one; then the list is refreshed.
		OpenRoom(robot, "Robot0's new room");
		UICamera.Notify(mRoomList.m_refreshBtn, "OnClick", null);
		Pump(() => mRoomList.GetCurRoom() != null && mRoomList.GetCurRoom().getRoomName() == "Robot0's new room", mRobots.ToArray());
		Assert.True(mRoomList.m_join.activeSelf);
	}

	[Fact]
	public void TheKillTextsNameTheKillerAndTheSecondsAndTheKilled()
	{
		StartGame();
		RemotePlayer bob = new RemotePlayer();
		bob.SetUserID(9);
		bob.SetDisplayName("Bob");
		GameWorld.GetInstance().AddRemotePlayer(bob);
		// The battle HUD's panel, as InGameHUD sets it: the rebirth count-down (hidden until
		// shown) and the kill list.
		UIMultiplayerPanel panel = new GameObject("MultiplayerPanel").AddComponent<UIMultiplayerPanel>();
		panel.rebirthCountDow = Fill(Hidden("RebirthCountDown").AddComponent<UIRebirthCountDown>());
		panel.m_KillList = Fill(new GameObject("KillList").AddComponent<UIKillList>());
		UIMultiplayerPanel.sInstance = panel;

		// Bob killed me: the rebirth count-down.
		Lobby.GetInstance().WhoKilledMe = 9;
		HUDManager.GetInstance().SetRebirthCountDown(5f);
		Engine.Step();
		Assert.Equal("You were killed by Bob. Back in 5 s.", panel.rebirthCountDow.m_textLabel.GetComponent<UILabel>().text);

		// I killed Bob: his death, as the server reports it, goes to the kill list.
		Lobby.GetInstance().AddPotentialKilledOne(9, true);
		PlayerOnDeadResponse dead = new PlayerOnDeadResponse();
		BytesBuffer body = new BytesBuffer(6);
		body.AddInt(9);
		body.AddByte(0);
		body.AddBool(false);
		dead.ReadData(body.GetBytes());
		dead.ProcessLogic();
		Engine.Step();
		Assert.Equal("You killed Bob!", panel.m_KillList.label.text);
	}

	[Fact]
	public void RobotsStartedFromTheHostFillARoomOnTheGameServer()
	{
		StartGame();
		string data = Path.Combine(Path.GetTempPath(), "RoomTests", System.Guid.NewGuid().ToString("N"));
		try
		{
			// dotnet run --project host -- --robots 2, for 15 s of frames.
			System.Reflection.Assembly.Load("host").GetType("Program").GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.Invoke(null, new object[] { new string[] { "--robots", "2", "--frames", "450", "--data", data } });
		}
		finally
		{
			Directory.Delete(data, true);
		}

		// The game server holds Robot0's room with the other robot in it, as the room list shows
		// to a player who logs in (named, as the host's first-time profile is not).
		GameApp.GetInstance().GetUserState().SetRoleName("Ann");
		EnterLobby();
		Pump(() => mRoomList.GetCurRoom() != null, mRobots.ToArray());
		Assert.Equal("Robot0's room", mRoomList.GetCurRoom().getRoomName());
		Assert.Equal(2, mRoomList.GetCurRoom().getJoinedPlayer());
	}
}
