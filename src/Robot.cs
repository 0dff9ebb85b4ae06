using UnityEngine;

/// <summary>
/// A load-test client: a simulated player with a connection of its own. It logs in, then even ids
/// create a room and odd ids join an idle one (RobotIdleState); the master starts the game once
/// the room is full (RobotMasterInRoomState); in the game it walks about and sends its state
/// (RobotPlayingState). The responses it receives run ProcessRobotLogic for it. Loop drives it.
/// </summary>
public class Robot
{
	public int id;
	public string userName;
	public int channelID = -1;
	public NetworkManager network;
	public RobotRoomList uiScript = new RobotRoomList();
	public GameObject o;
	public TimeManager timeMgr = new TimeManager();
	public Timer sendingTimer = new Timer(0.1f);
	public bool sendingCreatingRoomRequest;
	public bool sendingJoingRequest;
	public bool sendingStartGameRequest;
	public int joinedPlayer;
	public int maxPlayer = 2;

	public RobotState idleState = new RobotIdleState();
	public RobotState inRoomState = new RobotInRoomState();
	public RobotState masterInRoomState = new RobotMasterInRoomState();
	public RobotState playingState = new RobotPlayingState();
	protected RobotState mState;
	protected Timer mRefreshTimer = new Timer(1f);
	protected Vector3 mDirection = Vector3.forward;

	public Robot(int id, string host, int port)
	{
		this.id = id;
		userName = "Robot" + id;
		o = new GameObject(userName);
		// A robot lives on while the client it runs beside loads its levels.
		Object.DontDestroyOnLoad(o);
		network = new NetworkManager(host, port);
		PlayerLoginRequest request = new PlayerLoginRequest();
		request.userName = userName;
		request.passWord = "123";
		request.version = GlobalState.version;
		// A robot is shown under its own name, as a new player with no assistants.
		request.roleName = userName;
		request.player = new SerializedPlayer();
		request.assistants = new SerializedAssistant[Global.MAX_ASSISTANT_NUM];
		network.SendRequest(request);
		SetState(idleState);
	}

	public RobotState GetState()
	{
		return mState;
	}

	public void SetState(RobotState state)
	{
		mState = state;
		mState.EnterStateTime = Time.time;
		if (state == playingState)
		{
			timeMgr.Init();
			timeMgr.SynStart();
		}
	}

	public void Loop()
	{
		network.ProcessReceivedPackets(this);
		// Idle robots keep their room list fresh; a master keeps counting its room's players.
		if (mRefreshTimer.Ready())
		{
			mRefreshTimer.Do();
			if (mState == idleState)
			{
				network.SendRequest(new GetRoomListRequest((int)Mode.All, 1));
			}
			else if (mState == masterInRoomState)
			{
				network.SendRequest(new GetPlayerListRequest());
			}
		}
		mState.NextState(this);
	}

	public void SendInput()
	{
		PlayerState state = mDirection == Vector3.zero ? Player.PLAYER_IDLE : Player.MOVE_FORWARD_STATE;
		network.SendRequest(new PlayerStateChangeRequest(PlayerStateTable.GetStateId(state)));
	}

	/// <summary>
	/// Online rooms hold players only, so a robot has no enemies to spawn or update.
	/// </summary>
	public void SpawnEnemy()
	{
	}

	public void UpdateEnemy()
	{
	}

	/// <summary>
	/// Walks at 3 m/s and turns to a random direction about once every 2 seconds.
	/// </summary>
	public void Move()
	{
		if (Random.Range(0f, 2f) < Time.deltaTime)
		{
			float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
			mDirection = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
		}
		o.transform.position += mDirection * 3f * Time.deltaTime;
	}
}
