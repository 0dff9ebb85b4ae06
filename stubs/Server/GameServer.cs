using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Stands in for the game server, on 127.0.0.1 only. It speaks the client's frames (short id,
/// short body length, body; ids from ENetworkCommand and EResponseID, bodies in BytesBuffer's
/// order) and answers from what the clients send: login, room list and search, create, join and
/// leave, player list, start, the battle-start handshake, relays to the other players of a room,
/// HP (it holds every unit's HP and decides kills), catch-flag bombs, flag, venus and rounds,
/// match time and end, ranks and clock sync.
/// </summary>
public class GameServer
{
	// The rules of OnlineParameters: match length, venus that ends it, kill reward in free for all,
	// rest before a new flag, the huge player's notice and the start countdown.
	const int MATCH_SECONDS = 300;
	const int END_MATCH_VENUS = 40;
	const int KILL_REWARD = 4;
	const int ROUND_INTERVAL = 5;
	const int HUGE_NOTICE = 5;
	const int START_COUNTDOWN = 5;
	const int READY_WAIT = 5;
	const byte CATCH_FLAG = 0;
	const byte FREE_FOR_ALL = 1;
	const byte ALL_MODES = 2;

	class Client
	{
		public TcpClient tcp;
		public int id;
		public string uuid;
		public string name = "";
		public int hp;
		public byte[] blob = new byte[0];
		public int ping;
		public Room room;
		public byte seat;
		public bool ready;
		public int roundVenus;
		public int matchVenus;
	}

	class Room
	{
		public short id;
		public string name;
		public short minLevel;
		public bool hasPassword;
		public byte mode;
		public int maxPlayer = 4;
		public Client master;
		public List<Client> members = new List<Client>();
		public bool playing;
		public bool fighting;
		public DateTime? fightAt;
		public DateTime readyBy;
		public DateTime matchEnd;
		public Dictionary<long, int> hp = new Dictionary<long, int>();
		public Dictionary<long, int> maxHp = new Dictionary<long, int>();
		public int bombTotal, bombPerWave, bombMin, bombMax, bombLife;
		public DateTime nextBomb;
		public Dictionary<int, DateTime> bombs = new Dictionary<int, DateTime>();
		public DateTime? flagAt;
		public bool flagUp;
		public int hugeId = -1;
		public DateTime? hugeAt;
		public HashSet<int> venus = new HashSet<int>();
	}

	class Stats
	{
		public string name;
		public int win, lose, offline, score;
	}

	readonly object mLock = new object();
	readonly TcpListener mListener;
	readonly List<Client> mClients = new List<Client>();
	readonly List<Room> mRooms = new List<Room>();
	readonly Dictionary<string, Stats> mStats = new Dictionary<string, Stats>();
	readonly Random mRandom = new Random();
	int mNextChannel = 1;
	short mNextRoom = 1;
	int mNextVenus = 1;
	volatile bool mStopped;

	public int Port
	{
		get { return ((IPEndPoint)mListener.LocalEndpoint).Port; }
	}

	/// <summary>
	/// Listens on 127.0.0.1:port (0 picks a free port, see Port) until Stop.
	/// </summary>
	public static GameServer Start(int port)
	{
		return new GameServer(port);
	}

	GameServer(int port)
	{
		mListener = new TcpListener(IPAddress.Loopback, port);
		mListener.Start();
		new Thread(AcceptLoop) { IsBackground = true }.Start();
		new Thread(TickLoop) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		mStopped = true;
		mListener.Stop();
		lock (mLock)
		{
			foreach (Client c in mClients)
			{
				c.tcp.Close();
			}
		}
	}

	void AcceptLoop()
	{
		try
		{
			while (!mStopped)
			{
				Client c = new Client { tcp = mListener.AcceptTcpClient() };
				c.tcp.NoDelay = true;
				lock (mLock)
				{
					mClients.Add(c);
				}
				new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	void ReadLoop(Client c)
	{
		NetworkStream stream = c.tcp.GetStream();
		byte[] header = new byte[4];
		try
		{
			while (ReadFully(stream, header))
			{
				BytesBuffer bb = new BytesBuffer(header);
				short id = bb.ReadShort();
				byte[] body = new byte[(ushort)bb.ReadShort()];
				if (!ReadFully(stream, body))
				{
					break;
				}
				lock (mLock)
				{
					Handle(c, id, body);
				}
			}
		}
		catch (Exception e)
		{
			if (!(e is System.IO.IOException || e is ObjectDisposedException))
			{
				Console.Error.WriteLine(e);
			}
		}
		lock (mLock)
		{
			mClients.Remove(c);
			LeaveRoom(c);
		}
		c.tcp.Close();
	}

	static bool ReadFully(NetworkStream stream, byte[] buffer)
	{
		int read = 0;
		while (read < buffer.Length)
		{
			int n = stream.Read(buffer, read, buffer.Length - read);
			if (n <= 0)
			{
				return false;
			}
			read += n;
		}
		return true;
	}

	static void Send(Client c, EResponseID id, byte[] body)
	{
		BytesBuffer frame = new BytesBuffer(4 + body.Length);
		frame.AddShort((short)id);
		frame.AddShort((short)body.Length);
		frame.AddBytes(body);
		byte[] bytes = frame.GetBytes();
		try
		{
			lock (c)
			{
				c.tcp.GetStream().Write(bytes, 0, bytes.Length);
			}
		}
		catch (Exception)
		{
		}
	}

	static void SendAll(Room room, EResponseID id, byte[] body)
	{
		foreach (Client m in room.members.ToArray())
		{
			Send(m, id, body);
		}
	}

	static void SendOthers(Client c, EResponseID id, byte[] body)
	{
		if (c.room != null)
		{
			foreach (Client m in c.room.members.ToArray())
			{
				if (m != c)
				{
					Send(m, id, body);
				}
			}
		}
	}

	static byte[] Body(Action<BytesBuffer> write)
	{
		BytesBuffer bb = new BytesBuffer(16);
		write(bb);
		return bb.GetBytes();
	}

	static long Key(int channelId, byte assistId)
	{
		return ((long)channelId << 8) | assistId;
	}

	static void SetInt(byte[] body, int offset, int value)
	{
		byte[] bytes = Body(bb => bb.AddInt(value));
		Buffer.BlockCopy(bytes, 0, body, offset, 4);
	}

	void Handle(Client c, short id, byte[] body)
	{
		BytesBuffer bb = new BytesBuffer(body);
		Room room = c.room;
		switch (id)
		{
			case (short)ENetworkCommand.GC_Login:
				Login(c, bb, body);
				break;
			case (short)ENetworkCommand.GC_GetRoomList:
				short mode = bb.ReadShort();
				short level = bb.ReadShort();
				List<Room> listed = mRooms.Where(r => mode == ALL_MODES || r.mode == mode).ToList();
				List<Room> recommended = listed.Where(r => !r.playing && r.members.Count < r.maxPlayer && r.minLevel <= level).ToList();
				SendRooms(c, recommended.Concat(listed.Except(recommended)).ToList(), recommended.Count);
				break;
			case (short)ENetworkCommand.GC_SearchRoom:
				string text = bb.ReadString().ToLower();
				SendRooms(c, mRooms.Where(r => r.name.ToLower().Contains(text)).ToList(), 0);
				break;
			case (short)ENetworkCommand.GC_JoinRoom:
				JoinRoom(c, bb.ReadShort(), bb.ReadShort(), bb.ReadInt());
				break;
			case (short)ENetworkCommand.GC_CreateRoom:
				CreateRoom(c, bb);
				break;
			case (short)ENetworkCommand.GC_LeaveRoom:
				LeaveRoom(c);
				break;
			case (short)ENetworkCommand.GC_GetPlayerList:
				if (room != null)
				{
					Send(c, EResponseID.GetPlayerList, Body(w =>
					{
						w.AddByte((byte)room.members.Count);
						foreach (Client m in room.members)
						{
							WritePlayerInfo(w, m);
						}
					}));
				}
				break;
			case (short)ENetworkCommand.GC_Invitation:
			case (short)ENetworkCommand.GC_StartGame:
				if (room != null && room.master == c && !room.playing)
				{
					StartGame(room);
				}
				break;
			case (short)ENetworkCommand.GC_ReadyForBattle:
				ReadyForBattle(c, bb, body);
				break;
			case (short)ENetworkCommand.GC_TimeSync:
				Send(c, EResponseID.TimeSync, body);
				break;
			case (short)ENetworkCommand.GC_GetRank:
				SendRank(c);
				break;
			case 102:
				SendOthers(c, EResponseID.SendTransformState, body);
				break;
			case (short)ENetworkCommand.PC_PlayerStateChange:
				SendOthers(c, EResponseID.PlayerStateChange, Body(w => { w.AddInt(c.id); w.AddBytes(body); }));
				break;
			case (short)ENetworkCommand.PC_AssistantStateSwitch:
				SendOthers(c, EResponseID.AssistantStateSwitch, body);
				break;
			case (short)ENetworkCommand.PC_TriggerCombo:
				SendOthers(c, EResponseID.PlayerTriggerCombo, body);
				break;
			case (short)ENetworkCommand.PC_ActiveSkill:
				SendOthers(c, EResponseID.PlayerActiveSkill, body);
				break;
			case (short)ENetworkCommand.PC_PlayerPropertyChange:
				SendOthers(c, EResponseID.PlayerPropertyChange, body);
				break;
			case (short)ENetworkCommand.PC_HitToFrozen:
				SendOthers(c, EResponseID.HitToFrozen, body);
				break;
			case (short)ENetworkCommand.PC_BombOnHit:
				SendOthers(c, EResponseID.BombOnHit, body);
				break;
			case (short)ENetworkCommand.PC_PlayThirdPersonSkillEffect:
				SendOthers(c, EResponseID.PlayThirdPersonSkillEffect, body);
				break;
			case 215:
				SendOthers(c, EResponseID.ThrowBomb, body);
				break;
			case (short)ENetworkCommand.PC_HitPlayer:
			case (short)ENetworkCommand.PC_BombHitPlayer:
				if (room != null)
				{
					Hit(room, bb, body, id == (short)ENetworkCommand.PC_HitPlayer ? EResponseID.PlayerHitPlayer : EResponseID.BombHitPlayer);
				}
				break;
			case (short)ENetworkCommand.PC_HP_Healed:
				if (room != null)
				{
					bb.ReadInt();
					bb.ReadByte();
					long healed = Key(bb.ReadInt(), bb.ReadByte());
					int hp = ChangeHp(room, healed, bb.ReadShort());
					SendAll(room, EResponseID.PlayerOnHeal, Body(w => { w.AddBytes(body); w.AddInt(hp); }));
				}
				break;
			case (short)ENetworkCommand.PC_HpIncrease:
				if (room != null)
				{
					int ch = bb.ReadInt();
					byte assist = bb.ReadByte();
					int before = GetHp(room, Key(ch, assist));
					int hp = ChangeHp(room, Key(ch, assist), bb.ReadShort());
					int hitter = bb.ReadInt();
					SetInt(body, 7, hp);
					SendAll(room, EResponseID.PlayerHpIncrease, body);
					if (before > 0 && hp == 0)
					{
						Kill(room, hitter, ch, assist);
					}
				}
				break;
			case (short)ENetworkCommand.PC_ChangeHp:
				if (room != null)
				{
					room.hp[Key(c.id, 0)] = bb.ReadInt();
					room.maxHp[Key(c.id, 0)] = bb.ReadInt();
					SendOthers(c, EResponseID.PlayerHpChange, Body(w => { w.AddInt(c.id); w.AddBytes(body); }));
				}
				break;
			case (short)ENetworkCommand.PC_Rebirth:
				if (room != null)
				{
					// The player's assistants come back with it at full hp (Player.ReSpawnAtPoint).
					for (byte assist = 0; assist < 3; assist++)
					{
						room.hp[Key(c.id, assist)] = GetMaxHp(room, Key(c.id, assist));
					}
					SendAll(room, EResponseID.PlayerRebirth, Body(w => { w.AddInt(c.id); w.AddShort(body[0]); }));
				}
				break;
			case (short)ENetworkCommand.PC_PlayerOnDead:
				if (room != null)
				{
					SendAll(room, EResponseID.PlayerOnDead, body);
					int dead = bb.ReadInt();
					byte deadAssist = bb.ReadByte();
					if (bb.ReadBool() && deadAssist == 0 && dead == room.hugeId)
					{
						EndRound(room);
					}
				}
				break;
			case 203:
				if (room != null)
				{
					room.bombTotal = bb.ReadByte();
					room.bombPerWave = bb.ReadByte();
					short min = bb.ReadShort();
					short max = bb.ReadShort();
					room.bombMin = Math.Min(min, max);
					room.bombMax = Math.Max(min, max);
					room.bombLife = bb.ReadShort();
					room.nextBomb = DateTime.Now.AddSeconds(mRandom.Next(room.bombMin, room.bombMax + 1));
					if (room.fighting && room.mode == CATCH_FLAG && room.hugeId < 0 && !room.flagUp)
					{
						room.flagAt = DateTime.Now;
					}
				}
				break;
			case (short)ENetworkCommand.PC_PickUpBomb:
				if (room != null && room.bombs.Remove(body[0]))
				{
					SendAll(room, EResponseID.PickUpBomb, Body(w => { w.AddByte(body[0]); w.AddInt(c.id); }));
				}
				break;
			case (short)ENetworkCommand.PC_PickUpZombieFlag:
				if (room != null && room.flagUp)
				{
					room.flagUp = false;
					room.hugeId = c.id;
					room.hugeAt = DateTime.Now.AddSeconds(HUGE_NOTICE);
					SendAll(room, EResponseID.PickUpZombieFlag, new byte[0]);
					SendAll(room, EResponseID.GetHugePlayer, HugePlayer(room, 1));
				}
				break;
			case 200:
				if (room != null)
				{
					ThrowVenus(c, room, bb);
				}
				break;
			case (short)ENetworkCommand.PC_PickVenus:
				if (room != null && room.venus.Remove(bb.ReadInt()))
				{
					c.roundVenus++;
					SendAll(room, EResponseID.PickVenus, Body(w => { w.AddInt(c.id); w.AddBytes(body); w.AddInt(c.roundVenus); }));
					CheckMatchEnd(room);
				}
				break;
			case 198:
				if (room != null)
				{
					c.roundVenus += bb.ReadShort();
					CheckMatchEnd(room);
				}
				break;
			case 133:
				if (room != null && room.fighting)
				{
					SendTimeLeft(c, room);
				}
				break;
		}
	}

	void Login(Client c, BytesBuffer bb, byte[] body)
	{
		c.uuid = bb.ReadString();
		string password = bb.ReadString();
		string version = bb.ReadString();
		c.name = bb.ReadString();
		c.hp = bb.ReadInt();
		int offset = BytesBuffer.GetStringByteLength(c.uuid) + BytesBuffer.GetStringByteLength(password)
			+ BytesBuffer.GetStringByteLength(version) + BytesBuffer.GetStringByteLength(c.name) + 5 * 4;
		c.blob = body.Skip(offset).ToArray();
		c.id = mNextChannel++;
		if (!mStats.ContainsKey(c.uuid))
		{
			mStats[c.uuid] = new Stats();
		}
		mStats[c.uuid].name = c.name;
		Send(c, EResponseID.PlayerLogin, Body(w => w.AddInt(c.id)));
	}

	static void SendRooms(Client c, List<Room> rooms, int recommended)
	{
		Send(c, EResponseID.GetRoomList, Body(w =>
		{
			w.AddInt(recommended);
			w.AddShort((short)rooms.Count);
			foreach (Room r in rooms)
			{
				w.AddShort(r.id);
				w.AddString(r.name);
				w.AddShort(r.minLevel);
				w.AddBool(r.hasPassword);
				w.AddByte((byte)r.members.Count);
				w.AddShort((short)r.master.ping);
				w.AddBool(r.playing);
				w.AddByte(r.mode);
			}
		}));
	}

	static void WritePlayerInfo(BytesBuffer w, Client m)
	{
		w.AddInt(m.id);
		w.AddString(m.name);
		w.AddByte(m.seat);
		w.AddByte(0);
		w.AddInt(m.hp);
		w.AddInt(m.hp);
		w.AddBytes(m.blob);
	}

	void JoinRoom(Client c, short roomId, short level, int ping)
	{
		Room room = mRooms.FirstOrDefault(r => r.id == roomId);
		LeaveRoom(c);
		if (room == null || room.members.Count >= room.maxPlayer || level < room.minLevel)
		{
			Send(c, EResponseID.JoinRoom, Body(w => { w.AddByte(0); w.AddShort(roomId); w.AddBool(false); }));
			return;
		}
		c.ping = ping;
		Enter(c, room);
		Send(c, EResponseID.JoinRoom, Body(w => { w.AddByte(1); w.AddShort(roomId); w.AddBool(false); }));
		byte[] joiner = Body(w => WritePlayerInfo(w, c));
		foreach (Client m in room.members)
		{
			if (m != c)
			{
				Send(c, EResponseID.PlayerSpawn, Body(w => WritePlayerInfo(w, m)));
				Send(m, EResponseID.PlayerSpawn, joiner);
			}
		}
		if (room.playing)
		{
			Send(c, EResponseID.GetSceneState, new byte[] { 1 });
		}
	}

	void CreateRoom(Client c, BytesBuffer bb)
	{
		LeaveRoom(c);
		Room room = new Room { id = mNextRoom++, master = c };
		room.name = bb.ReadString();
		room.maxPlayer = Math.Min((int)bb.ReadShort(), 4);
		room.hasPassword = bb.ReadBool();
		bb.ReadString();
		room.mode = bb.ReadByte();
		room.minLevel = bb.ReadShort();
		c.ping = bb.ReadInt();
		mRooms.Add(room);
		Enter(c, room);
		Send(c, EResponseID.JoinRoom, Body(w => { w.AddByte(1); w.AddShort(room.id); w.AddBool(true); }));
	}

	static void Enter(Client c, Room room)
	{
		byte seat = 0;
		while (room.members.Any(m => m.seat == seat))
		{
			seat++;
		}
		c.seat = seat;
		c.room = room;
		c.ready = false;
		c.roundVenus = c.matchVenus = 0;
		room.members.Add(c);
	}

	void LeaveRoom(Client c)
	{
		Room room = c.room;
		if (room == null)
		{
			return;
		}
		if (room.fighting && mStats.ContainsKey(c.uuid ?? ""))
		{
			mStats[c.uuid].offline++;
		}
		room.members.Remove(c);
		c.room = null;
		SendAll(room, EResponseID.PlayerLeaveGame, Body(w => { w.AddInt(c.id); w.AddByte((byte)room.members.Count); }));
		if (room.members.Count == 0)
		{
			mRooms.Remove(room);
		}
		else if (room.master == c)
		{
			room.master = room.members[0];
		}
	}

	static void StartGame(Room room)
	{
		room.playing = true;
		room.fighting = false;
		room.readyBy = DateTime.Now.AddSeconds(READY_WAIT);
		room.hp.Clear();
		room.maxHp.Clear();
		foreach (Client m in room.members)
		{
			m.ready = false;
			m.roundVenus = m.matchVenus = 0;
			room.hp[Key(m.id, 0)] = room.maxHp[Key(m.id, 0)] = m.hp;
		}
		SendAll(room, EResponseID.GetSceneState, new byte[] { 1 });
	}

	void ReadyForBattle(Client c, BytesBuffer bb, byte[] body)
	{
		Room room = c.room;
		if (room == null)
		{
			return;
		}
		bb.ReadInt();
		for (byte assist = 0; assist < 3; assist++)
		{
			int maxHp = bb.ReadInt();
			if (maxHp > 0)
			{
				room.hp[Key(c.id, assist)] = room.maxHp[Key(c.id, assist)] = maxHp;
			}
		}
		c.ready = true;
		Send(c, EResponseID.ReadyForBattle, new byte[] { 0 });
		SendOthers(c, EResponseID.ReadyForBattle, Body(w => { w.AddByte(1); w.AddBytes(body); }));
		if (room.fighting)
		{
			Send(c, EResponseID.ReadyForBattle, new byte[] { 3 });
			SendTimeLeft(c, room);
		}
		else if (room.fightAt == null && room.members.All(m => m.ready))
		{
			SendAll(room, EResponseID.ReadyForBattle, new byte[] { 2 });
			room.fightAt = DateTime.Now.AddSeconds(START_COUNTDOWN);
		}
	}

	static void SendTimeLeft(Client c, Room room)
	{
		int left = (int)Math.Max(0, (room.matchEnd - DateTime.Now).TotalSeconds);
		Send(c, EResponseID.SendVSTime, Body(w => w.AddInt(left)));
	}

	static int GetMaxHp(Room room, long key)
	{
		int max;
		return room.maxHp.TryGetValue(key, out max) ? max : 0;
	}

	static int GetHp(Room room, long key)
	{
		int hp;
		return room.hp.TryGetValue(key, out hp) ? hp : GetMaxHp(room, key);
	}

	static int ChangeHp(Room room, long key, int change)
	{
		int hp = Math.Max(0, Math.Min(GetMaxHp(room, key), GetHp(room, key) + change));
		room.hp[key] = hp;
		return hp;
	}

	void Hit(Room room, BytesBuffer bb, byte[] body, EResponseID response)
	{
		int hitter = bb.ReadInt();
		bb.ReadByte();
		int victim = bb.ReadInt();
		byte victimAssist = bb.ReadByte();
		long key = Key(victim, victimAssist);
		int before = GetHp(room, key);
		int hp = ChangeHp(room, key, -bb.ReadShort());
		SetInt(body, 12, hp);
		// The kill goes out before the deadly hit, so that the victim knows its killer as it dies.
		if (before > 0 && hp == 0)
		{
			Kill(room, hitter, victim, victimAssist);
		}
		SendAll(room, response, body);
	}

	void Kill(Room room, int killer, int killed, byte killedAssist)
	{
		SendAll(room, EResponseID.PlayerKillPlayer, Body(w => { w.AddInt(killer); w.AddInt(killed); w.AddByte(killedAssist); }));
		Client winner = room.members.FirstOrDefault(m => m.id == killer);
		if (room.mode == FREE_FOR_ALL && killedAssist == 0 && winner != null && killer != killed)
		{
			winner.roundVenus += KILL_REWARD;
			CheckMatchEnd(room);
		}
	}

	void ThrowVenus(Client c, Room room, BytesBuffer bb)
	{
		int num = bb.ReadInt();
		int owner = bb.ReadInt();
		short x = bb.ReadShort(), y = bb.ReadShort(), z = bb.ReadShort();
		// The venus are the owner's (a hitter or a bomb thrower sends them for its victim).
		foreach (Client m in room.members.Where(m => m.id == owner))
		{
			m.roundVenus = Math.Max(0, m.roundVenus - num);
		}
		SendAll(room, EResponseID.ThrowVenus, Body(w =>
		{
			w.AddInt(owner);
			w.AddShort(x);
			w.AddShort(y);
			w.AddShort(z);
			w.AddInt(num);
			for (int i = 0; i < num; i++)
			{
				int uid = mNextVenus++;
				room.venus.Add(uid);
				w.AddInt(uid);
				w.AddShort(bb.ReadShort());
				w.AddShort(bb.ReadShort());
			}
		}));
	}

	static byte[] VenusList(Room room)
	{
		return Body(w =>
		{
			w.AddInt(room.members.Count);
			foreach (Client m in room.members)
			{
				w.AddInt(m.id);
				w.AddInt(m.matchVenus);
				w.AddInt(m.roundVenus);
			}
		});
	}

	static byte[] HugePlayer(Room room, byte status)
	{
		return Body(w =>
		{
			w.AddByte(status);
			w.AddByte((byte)Math.Max(2, Math.Min(4, room.members.Count)));
			w.AddInt(room.hugeId);
			w.AddBool(false);
		});
	}

	void EndRound(Room room)
	{
		foreach (Client m in room.members)
		{
			m.matchVenus += m.roundVenus;
			m.roundVenus = 0;
		}
		SendAll(room, EResponseID.EndRound, VenusList(room));
		room.hugeId = -1;
		room.hugeAt = null;
		room.venus.Clear();
		room.flagAt = DateTime.Now.AddSeconds(ROUND_INTERVAL);
	}

	void CheckMatchEnd(Room room)
	{
		if (!room.fighting || (DateTime.Now < room.matchEnd && !room.members.Any(m => m.matchVenus + m.roundVenus >= END_MATCH_VENUS)))
		{
			return;
		}
		SendAll(room, EResponseID.EndMatch, Body(w => { w.AddByte(1); w.AddBytes(VenusList(room)); }));
		Client best = room.members.OrderByDescending(m => m.matchVenus + m.roundVenus).FirstOrDefault();
		foreach (Client m in room.members)
		{
			Stats stats = mStats[m.uuid];
			stats.score += m.matchVenus + m.roundVenus;
			if (m == best)
			{
				stats.win++;
			}
			else
			{
				stats.lose++;
			}
		}
		room.playing = room.fighting = false;
		room.fightAt = room.flagAt = room.hugeAt = null;
		room.flagUp = false;
		room.hugeId = -1;
		room.bombs.Clear();
		room.venus.Clear();
	}

	// Every player that has logged in, by score: the rank page lists the ranks only with the
	// asker's own line, so a player yet to finish a game is ranked too.
	void SendRank(Client c)
	{
		List<Stats> ranks = mStats.Values.OrderByDescending(s => s.score).ToList();
		Stats mine = mStats.ContainsKey(c.uuid ?? "") ? mStats[c.uuid] : null;
		int myRank = ranks.IndexOf(mine) + 1;
		Send(c, EResponseID.GetRank, Body(w =>
		{
			w.AddInt(myRank);
			w.AddBool(myRank > 0);
			if (myRank > 0)
			{
				WriteRank(w, mine);
			}
			w.AddShort((short)ranks.Count);
			foreach (Stats s in ranks)
			{
				WriteRank(w, s);
			}
		}));
	}

	static void WriteRank(BytesBuffer w, Stats s)
	{
		w.AddString(s.name);
		w.AddInt(s.win);
		w.AddInt(s.lose);
		w.AddInt(s.offline);
		w.AddInt(s.score);
	}

	void TickLoop()
	{
		while (!mStopped)
		{
			Thread.Sleep(100);
			lock (mLock)
			{
				foreach (Room room in mRooms.ToArray())
				{
					Tick(room);
				}
			}
		}
	}

	void Tick(Room room)
	{
		DateTime now = DateTime.Now;
		// A member that never reports ready (a load-test robot has no battle scene) does not hold
		// the others back past the wait.
		if (room.playing && !room.fighting && room.fightAt == null && now >= room.readyBy && room.members.Any(m => m.ready))
		{
			SendAll(room, EResponseID.ReadyForBattle, new byte[] { 2 });
			room.fightAt = now.AddSeconds(START_COUNTDOWN);
		}
		if (room.fightAt != null && now >= room.fightAt)
		{
			room.fightAt = null;
			room.fighting = true;
			room.matchEnd = now.AddSeconds(MATCH_SECONDS);
			SendAll(room, EResponseID.ReadyForBattle, new byte[] { 3 });
			SendAll(room, EResponseID.SendVSTime, Body(w => w.AddInt(MATCH_SECONDS)));
			if (room.mode == CATCH_FLAG)
			{
				room.flagAt = now;
			}
		}
		if (!room.fighting)
		{
			return;
		}
		foreach (int slot in room.bombs.Where(b => now >= b.Value).Select(b => b.Key).ToList())
		{
			room.bombs.Remove(slot);
		}
		if (room.bombTotal > 0 && now >= room.nextBomb)
		{
			room.nextBomb = now.AddSeconds(mRandom.Next(room.bombMin, room.bombMax + 1));
			for (int i = 0; i < room.bombPerWave && room.bombs.Count < room.bombTotal; i++)
			{
				int slot = mRandom.Next(room.bombTotal);
				if (!room.bombs.ContainsKey(slot))
				{
					room.bombs[slot] = now.AddSeconds(room.bombLife);
					byte damageType = (byte)mRandom.Next(4);
					SendAll(room, EResponseID.MakeBomb, Body(w => { w.AddInt(slot); w.AddByte(damageType); w.AddByte((byte)room.bombLife); }));
				}
			}
		}
		if (room.flagAt != null && now >= room.flagAt && room.bombTotal > 0)
		{
			room.flagAt = null;
			room.flagUp = true;
			SendAll(room, EResponseID.GenerateZombieFlag, new byte[] { (byte)mRandom.Next(room.bombTotal) });
		}
		if (room.hugeAt != null && now >= room.hugeAt)
		{
			room.hugeAt = null;
			SendAll(room, EResponseID.GetHugePlayer, HugePlayer(room, 0));
		}
		CheckMatchEnd(room);
	}
}
