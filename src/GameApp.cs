/*
 * Holds the app-wide singleton. Init makes the game mode, global state and user state.
 * CreateNetwork and CloseConnectionGameServer make and drop the network manager for the host and
 * port in ServerSettings. The reachability check opens a TCP connection to that same server.
 */
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// Root of the application: holds the game mode, the settings, the user, the network and the world.
/// </summary>
public class GameApp
{
    /// <summary>
    /// Made when the type loads, but the mode and states stay null until Init runs.
    /// </summary>
    private static GameApp sInstance = new GameApp();

    public static GameApp GetInstance()
    {
        return sInstance;
    }

    public string UUID;
    public byte AppStatus;
    public int Base64MinLength;
    public bool LogoFirstPop;
    public bool IsToBackground;

    private GameMode mGameMode;
    private GlobalState mGlobalState;
    private UserState mUserState;
    private NetworkManager mNetworkManager;
    private GameScene mGameScene;
    private bool mIsConnected;

    public void Init()
    {
        mGameMode = new GameMode();
        mGlobalState = new GlobalState();
        mUserState = new UserState();
    }

    public GameMode GetGameMode() { return mGameMode; }
    public GlobalState GetGlobalState() { return mGlobalState; }
    public UserState GetUserState() { return mUserState; }
    public GameWorld GetGameWorld() { return GameWorld.GetInstance(); }
    public GameScene GetGameScene() { return mGameScene; }
    public NetworkManager GetNetworkManager() { return mNetworkManager; }

    public void CreateLootManager()
    {
        LootManager.GetInstance();
    }

    public void CreateGameScene()
    {
        mGameScene = GameScene.GetInstance();
        mGameScene.Init();
    }

    public NetworkManager CreateNetwork()
    {
        // Any existing manager is closed first, so only one game server connection is held at a
        // time.
        CloseConnectionGameServer();
        // int.Parse throws if the port setting is not a number.
        mNetworkManager = new NetworkManager(ServerSettings.Get("GameServerHost"), int.Parse(ServerSettings.Get("GameServerPort")));
        return mNetworkManager;
    }

    public void CloseConnectionGameServer()
    {
        if (mNetworkManager != null)
        {
            mNetworkManager.Close();
            mNetworkManager = null;
        }
    }

    public void Save()
    {
        SaveManager.GetInstance().SaveGame();
        Debug.Log("Game saved");
    }

    /// <summary>
    /// Runs every frame while the app is in front, so the next pause is a trip to the background.
    /// </summary>
    public void Loop(float deltaTime)
    {
        IsToBackground = true;
    }

    public void LateLoop(float deltaTime)
    {
    }

    /// <summary>
    /// Tries the game server (the online menus' server) on a background thread.
    /// </summary>
    public void StartHttpRequestThread()
    {
        // The worker thread writes the result into mIsConnected, and nothing here waits for it, so
        // callers read it later.
        Thread thread = new Thread(() => mIsConnected = CanReachServer());
        thread.IsBackground = true;
        thread.Start();
    }

    public bool IsConnectedToInternet()
    {
        mIsConnected = CanReachServer();
        return mIsConnected;
    }

    private bool CanReachServer()
    {
        try
        {
            using (TcpClient client = new TcpClient())
            {
                // The connect gets one second; a timeout gives false, and any exception, such as
                // an unknown host or a bad port, is caught below and also gives false.
                return client.ConnectAsync(ServerSettings.Get("GameServerHost"), int.Parse(ServerSettings.Get("GameServerPort"))).Wait(1000) && client.Connected;
            }
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
