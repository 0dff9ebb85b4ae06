using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

// The engine's part for the first scene: the scene's objects, the prefabs that the start path
// instantiates (each a blank object with the project's components it carries), then the frames.
public static class Program
{
    static void Main(string[] args)
    {
        int frames = 300;
        int robotCount = 0;
        string data = Path.Combine(AppContext.BaseDirectory, "Data");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            if (args[i] == "--data") data = args[i + 1];
            if (args[i] == "--robots") robotCount = int.Parse(args[i + 1]);
        }
        Application.persistentDataPath = data;

        RegisterPrefabs();
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
        new GameObject("Logo").AddComponent<PlayLogoAnimationScript>();

        // A script on standard input is read whole; typed commands arrive while the frames run.
        ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        Thread reader = new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Enqueue(line.Trim()); });
        reader.IsBackground = true;
        reader.Start();
        if (Console.IsInputRedirected) reader.Join(1000);
        List<Robot> robots = new List<Robot>();
        for (int frame = 0; frame < frames && !Engine.QuitRequested; frame++)
        {
            string command;
            if (commands.TryDequeue(out command)) Apply(command);
            Engine.Step();
            // Load-test robots: made once the start has run, against the settings' game server;
            // they run one Loop a frame, with the frames in real time.
            if (frame == 0)
            {
                for (int i = 0; i < robotCount; i++) robots.Add(new Robot(i, ServerSettings.Get("GameServerHost"), int.Parse(ServerSettings.Get("GameServerPort"))));
            }
            foreach (Robot robot in robots) robot.Loop();
            if (robotCount > 0) Thread.Sleep((int)(Engine.FrameSeconds * 1000));
        }
        // The program ends as the app quits: every object hears OnApplicationQuit.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) go.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
    }

    // `key NAME` holds a key for one frame; `click PATH` sends OnClick to that object as NGUI's camera does.
    // The prefabs that the start path instantiates, each a blank object with the components it carries.
    public static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("UI/Atlas", typeof(UIAtlas));
        Resources.RegisterPrefab("UI/Atlas_CNRef", typeof(UIAtlas));
        Resources.RegisterPrefab("UI/Atlas_ENRef", typeof(UIAtlas));
        ((GameObject)Resources.Load("UI/Atlas")).GetComponent<UIAtlas>().replacement = ((GameObject)Resources.Load("UI/Atlas_ENRef")).GetComponent<UIAtlas>();
        Resources.RegisterPrefab("Game/GameConfig", typeof(CreatureParameter), typeof(FightConfig), typeof(OnlineParameters), typeof(CameraDataInfo), typeof(LevelIfoSetting));
        Resources.RegisterPrefab("UI/AchievementPopup", typeof(UIAchievementPopup));
        Resources.RegisterPrefab("IAP/IAP", typeof(ZombieIAP));
        Resources.RegisterPrefab("Game/GameMain", typeof(MainScript));
        Resources.RegisterPrefab("Loading/LoadingNetUI", typeof(UILoadingNet));
        Resources.RegisterPrefab("IAP/MithrilRewards", typeof(MithrilRewardsScript));
        Resources.RegisterPrefab("UI/MessageBox", typeof(UIMessageBox));
        Resources.RegisterPrefab("UI/AndroidMessageBox", typeof(UIAndroidQuitMsgBox), typeof(UILabel), typeof(UIMsg), typeof(UIMsgBox));
        // The box's OK button, which reports to its message.
        GameObject box = (GameObject)Resources.Load("UI/AndroidMessageBox");
        GameObject ok = new GameObject("OK");
        ok.transform.parent = box.transform;
        ok.AddComponent<UIMsgButton>().m_UIMsg = box.GetComponent<UIMsg>();
        Resources.RegisterPrefab("MinoLor/DownloadContent", typeof(DownloadContent));
    }

    static void Apply(string command)
    {
        int space = command.IndexOf(' ');
        if (space < 0) return;
        string verb = command.Substring(0, space), arg = command.Substring(space + 1).Trim();
        if (verb == "key")
        {
            Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
        }
        else if (verb == "click")
        {
            GameObject target = GameObject.Find(arg);
            if (target != null) UICamera.Notify(target, "OnClick", null);
            else Debug.LogWarning("click: no object " + arg);
        }
    }
}
