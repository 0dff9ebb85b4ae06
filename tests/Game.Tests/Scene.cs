using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The scene parts that several test files build alike; the files take them in with "using static Scene".
static class Scene
{
    // As the engine loads a component: every serialized field of a class type gets an object of
    // its defaults, every array is empty.
    public static T Serialized<T>(T obj, int depth)
    {
        foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(obj) != null || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t) || depth > 4)
                continue;
            if (t.IsArray)
                f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                f.SetValue(obj, Serialized(Activator.CreateInstance(t), depth + 1));
        }
        return obj;
    }

    public static GameObject Hidden(string name, Component parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    // The game's configuration object as the engine loads it, with plain creature numbers: every
    // creature has 100 hp, 10 attack and attack speed and sees 30 far; a test adds what its job needs.
    public static CreatureParameter Config()
    {
        GameObject config = new GameObject(GameWorld.CONFIG_OBJECT);
        CreatureParameter param = Serialized(config.AddComponent<CreatureParameter>(), 0);
        param.mCreatureParams = new CreatureParam[(int)ECreatureType.SURVIVAL_ARCHMAGE + 1];
        for (int i = 0; i < param.mCreatureParams.Length; i++)
        {
            float[] p = new float[(int)EParamName.PARAM_NUM];
            p[(int)EParamName.HP] = 100;
            p[(int)EParamName.ATTACK] = 10;
            p[(int)EParamName.ATTACK_SPEED] = 10;
            p[(int)EParamName.DETECT_RANGE] = 30;
            param.mCreatureParams[i] = new CreatureParam { mParams = p };
        }
        param.m_Experiences = new Experience[CreatureParameter.MAX_LEVEL];
        for (int i = 0; i < param.m_Experiences.Length; i++)
        {
            param.m_Experiences[i] = new Experience();
        }
        param.ComboConfig.ComboSlotIncreaseEveryHit = 1;
        param.ComboConfig.ComboSlotMax = 3;
        Serialized(config.AddComponent<FightConfig>(), 0);
        Serialized(config.AddComponent<OnlineParameters>(), 0);
        Serialized(config.AddComponent<LevelIfoSetting>(), 0).EnemyTypesSet = new EnemyTypesSet[] { new EnemyTypesSet { MinLevel = 1, MaxLevel = 25 } };
        return param;
    }

    // The settings' game server port, for this test only.
    public static void SetGameServerPort(int port)
    {
        ServerSettings.Get("GameServerPort");
        ((Dictionary<string, string>)typeof(ServerSettings).GetField("sValues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))["GameServerPort"] = port.ToString();
    }

    // A component as its prefab holds it: each empty public field that the engine serializes gets
    // a child object that carries what the field names (a plain object, or one with a label for a
    // field that names a label; its transform; a widget), and a list gets three. The project's own
    // parts come while depth is left, each filled in turn before it wakes.
    public static T Fill<T>(T component, int depth = 1) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            bool own = type.Assembly == typeof(GameWorld).Assembly;
            object value = field.GetValue(component);
            if (field.IsStatic || field.IsDefined(typeof(NonSerializedAttribute)) || (value != null && !(value is Array && ((Array)value).Length == 0))
                || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) || type.IsAbstract)
            {
                continue;
            }
            Array parts = Array.CreateInstance(type, !field.FieldType.IsArray ? 1 : own && depth == 0 ? 0 : 3);
            for (int i = 0; i < parts.Length && (!own || depth > 0); i++)
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = component.transform;
                child.SetActive(!own);
                if (type == typeof(GameObject) && field.Name.Contains("Label"))
                {
                    child.AddComponent<UILabel>();
                }
                Component part = type == typeof(GameObject) ? null : type == typeof(Transform) ? child.transform : child.AddComponent(type);
                parts.SetValue(part != null ? part : (object)child, i);
                if (own)
                {
                    Fill(part, depth - 1);
                    child.SetActive(true);
                }
            }
            field.SetValue(component, field.FieldType.IsArray ? parts : parts.GetValue(0));
        }
        return component;
    }

    // The menu's online panel as the multiplayer page holds it: the pages, the room list (rows
    // made from a room template), the joined room's player list and the team panel that shows
    // them, with the create-room panel given (or a blank one).
    public static PageSwitch OnlineMenu(out UIRoomList roomList, out UIPlayerList playerList, GameObject createRoom)
    {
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
        roomList = Fill(rooms.AddComponent<UIRoomList>());
        rooms.SetActive(true);
        GameObject players = Hidden("PlayerList");
        playerList = players.AddComponent<UIPlayerList>();
        playerList.m_playerInfoA = Fill(Hidden("A").AddComponent<UIPlayer>()).gameObject;
        playerList.m_playerInfoB = Fill(Hidden("B").AddComponent<UIPlayer>()).gameObject;
        Fill(playerList);
        UITeam team = new GameObject("Team").AddComponent<UITeam>();
        team.m_roomList = roomList;
        team.m_playerList = players;
        team.m_createRoom = createRoom;
        Fill(team);
        return pages;
    }

    // A creature object as its prefab would be: an animator and a character controller, its
    // centre at the height given.
    public static GameObject Body(string name, float centerHeight = 0)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Animator>();
        go.AddComponent<CharacterController>().center = new Vector3(0, centerHeight, 0);
        return go;
    }

    // A player's body as its prefab would be: the head, its assistants' places, the volumes given
    // and the weapon bone.
    public static GameObject PlayerBody(string name, float centerHeight = 0, params string[] volumes)
    {
        GameObject body = Body(name, centerHeight);
        foreach (string part in new string[] { "HeadName", "Position1", "Position2" })
        {
            new GameObject(part).transform.parent = body.transform;
        }
        foreach (string volume in volumes)
        {
            GameObject child = new GameObject(volume);
            child.transform.parent = body.transform;
            child.AddComponent<SphereCollider>();
        }
        GameObject claw = new GameObject("claw");
        claw.AddComponent<SphereCollider>();
        claw.layer = PhysicsLayer.PLAYER_WEAPON;
        claw.transform.parent = body.transform;
        return body;
    }

    // Frames until done or 20 s have passed: the engine's frame, then the received packets handled
    // as MainScript handles them, with the robots given beside them.
    public static void Pump(Func<bool> done, params Robot[] robots)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 20)
        {
            Engine.Step();
            if (GameApp.GetInstance().GetNetworkManager() != null)
            {
                GameApp.GetInstance().GetNetworkManager().ProcessReceivedPackets();
            }
            foreach (Robot robot in robots)
            {
                robot.Loop();
            }
            System.Threading.Thread.Sleep(1);
        }
        Xunit.Assert.True(done());
    }

    // An object of the start scene, kept through the levels.
    public static GameObject Kept(string name)
    {
        GameObject go = new GameObject(name);
        UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }
}
