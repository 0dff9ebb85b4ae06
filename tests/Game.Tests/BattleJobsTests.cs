/*
 * Runs whole battles through the engine. Level builds a story level as the scene holds it, and
 * Room adds an online catch-flag room whose game server the test itself plays over a loopback TCP
 * connection. The tests feed in touches, HUD messages and server frames, advance time with
 * Engine.Step, Run and Pump, and check the player's state and position and the units' hit points.
 * A frame in either direction is a short id, a short body length and then the body. Dispose closes
 * the game's connection after each test, and each online test disposes its own end of the socket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

public class BattleJobsTests : IDisposable
{
    // An online room's connection goes with its test.
    public void Dispose()
    {
        GameApp.GetInstance().CloseConnectionGameServer();
    }

    // The room's server, played by the test: a listener on a free port that the settings point
    // the game at, and the frames (id, length, body) both ways.
    static TcpListener Listen()
    {
        // Port 0 lets the system pick a free port; the chosen one is read back from LocalEndpoint
        // so the settings name the same port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        SetGameServerPort(((IPEndPoint)listener.LocalEndpoint).Port);
        return listener;
    }

    // An online catch-flag room whose server the test plays, with the scene's online avatar, the
    // flag and one bomb slot beside the player.
    static LocalPlayer Room(out TcpClient server)
    {
        // The listener has to be running before Level, because Level with catchFlag creates the
        // network toward the port the settings now name; AcceptTcpClient then blocks until that
        // connection arrives.
        TcpListener listener = Listen();
        LocalPlayer player = Level(ESkillType.Infect, true);
        server = listener.AcceptTcpClient();
        // Only one connection is needed; stopping the listener leaves the accepted client open.
        listener.Stop();
        // The same 7 that MakeHuge sends as the local player and that the bomb test's pickup frame
        // carries.
        Lobby.GetInstance().SetChannelID(7);
        GameObject configs = new GameObject("AllPlayerConfig");
        // Inactive while its fields are set, so AllPlayerConfig wakes only after SetActive(true),
        // with the online body and the form objects already in place.
        configs.SetActive(false);
        AllPlayerConfig all = configs.AddComponent<AllPlayerConfig>();
        all.m_OnlinePlayer = PlayerBody("player", 1, "InfectVolume", "PoisonGasVolume");
        all.m_Player_spform1 = all.m_Player_spform2 = all.m_Player_spform3 = new GameObject("form");
        configs.SetActive(true);
        Resources.RegisterPrefab("Loot/ZombieFlag", typeof(ZombieFlag));
        GameObject slots = new GameObject("BombSlots");
        // One child, so there is a single slot, index 0, which the bomb test expects in the pickup
        // request.
        new GameObject("slot0").transform.parent = slots.transform;
        slots.transform.position = player.GetPosition() + new Vector3(2, 0, 0);
        // Added last: the object is active, so AddComponent wakes BombSlotManager at once, and the
        // slot child and the position must already be there.
        slots.AddComponent<BombSlotManager>();
        return player;
    }

    // The server makes the local player (channel 7) the huge one of a room of two.
    static void MakeHuge(TcpClient server)
    {
        // Seven bytes: two single bytes, a four-byte int and a one-byte bool.
        BytesBuffer huge = new BytesBuffer(7);
        huge.AddByte(0);
        huge.AddByte(2);
        huge.AddInt(7);
        huge.AddBool(false);
        Send(server, EResponseID.GetHugePlayer, huge.GetBytes());
        // The game applies the frame only as the engine runs, so this waits through Pump until the
        // local player reports flag mode.
        Pump(() => LocalPlayer.GetInstance().IsFlagMode());
    }

    static void Send(TcpClient server, EResponseID id, params byte[] body)
    {
        // A 4-byte header of id and length goes before the body, so a 7-byte body makes an 11-byte
        // frame; both header fields are shorts, so values above 32767 do not fit.
        BytesBuffer frame = new BytesBuffer(4 + body.Length);
        frame.AddShort((short)id);
        frame.AddShort((short)body.Length);
        frame.AddBytes(body);
        server.GetStream().Write(frame.GetBytes(), 0, 4 + body.Length);
    }

    // The body of the next frame of the given id that the game sends.
    static BytesBuffer Await(TcpClient server, short id)
    {
        NetworkStream stream = server.GetStream();
        BytesBuffer found = null;
        Pump(delegate
        {
            // Reads whole frames while bytes are waiting and drops any with another id, so earlier
            // frames of other kinds do not block the search; it stops at the first match.
            while (found == null && stream.DataAvailable)
            {
                byte[] head = new byte[4];
                stream.Read(head, 0, 4);
                BytesBuffer h = new BytesBuffer(head);
                short got = h.ReadShort();
                byte[] body = new byte[h.ReadShort()];
                // NetworkStream.Read can return fewer bytes than asked for, so the body is read in
                // a loop until it is full.
                for (int n = 0; n < body.Length; )
                    n += stream.Read(body, n, body.Length - n);
                if (got == id)
                    found = new BytesBuffer(body);
            }
            return found != null;
        });
        // If Pump returns without a matching frame, the test fails here.
        Assert.NotNull(found);
        return found;
    }

    // A soldier zombie with the given class and colour team skills joins the local player, as a
    // battle sets up the team (GameWorld.SetupAllCharacters).
    internal static Assistant Recruit(ESkillType teamSkill, ESkillType colorSkill)
    {
        GameWorld world = GameWorld.GetInstance();
        // Prefabs under both soldier zombie paths are registered ahead of SetupAllCharacters,
        // which builds the team's bodies.
        Resources.RegisterPrefab("Assistant/SoldierZombie", typeof(Animator), typeof(CharacterController));
        Resources.RegisterPrefab("Assistant/SoldierAdvancedZombie", typeof(Animator), typeof(CharacterController));
        SerializedAssistant zombie = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
        zombie.mTeamSkill = (int)teamSkill;
        zombie.mColorTeamSkill = (int)colorSkill;
        // Overwrites slot 0 of the fighting list, so the recruit replaces whatever the first-time
        // profile put there before the team is set up.
        world.GetAssistantFightingList()[0] = zombie;
        world.SetupAllCharacters();
        return world.GetLocalPlayer().GetAssistant(0);
    }

    internal static Enemy Spawn(ECreatureType type, Vector3 position)
    {
        GameObject body = Body(type.ToString(), 1);
        // Set to the enemy layer before the world turns the body into a creature; the as cast
        // gives null if the created creature is not an Enemy.
        body.layer = PhysicsLayer.ENEMY;
        return GameWorld.GetInstance().CreateCreatureWithGameObject(position, Quaternion.identity, type, body) as Enemy;
    }

    static void Run(float seconds)
    {
        // Loops until Engine.Step has carried Time.time past the start plus seconds; a step that
        // did not advance time would keep it running.
        for (float end = Time.time + seconds; Time.time < end; )
        {
            Engine.Step();
        }
    }

    // A story level as the scene holds it: the configuration, the camera, the HUD, GameLogic in
    // its battle state and the local player in place; Engine.Step runs the battle.
    internal static LocalPlayer Level(ESkillType chainSkill = ESkillType.Infect, bool catchFlag = false)
    {
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BattleJobsTests");
        CreatureParameter param = Config();
        // Every creature gets an attack range of 20 and a stun value of 1; the archer placed 10
        // units away in the arrow test is inside that range.
        foreach (CreatureParam c in param.mCreatureParams)
        {
            c.mParams[(int)EParamName.ATTACK_RANGE] = 20;
            c.mParams[(int)EParamName.STUN] = 1;
        }
        FightConfig fight = param.GetComponent<FightConfig>();
        // 100 is the value the skill tests compare an enemy's Hp against after a hit.
        fight.HP = 100;
        fight.MoveSpeed = 6;
        // Auto-targeting reaches 5 units within 90 degrees: in the fire test the enemy 3 units
        // ahead qualifies, and the one 2 units behind does not, though it is nearer.
        fight.AutoTargetAngle = 90;
        fight.AutoTargetRadius = 5;
        GameApp.GetInstance().Init();
        if (catchFlag)
        {
            // An online catch-flag room, its server at the settings' address.
            GameApp.GetInstance().GetGameMode().TypeOfNetwork = NetworkType.MultiPlayer_Internet;
            GameApp.GetInstance().GetGameMode().ModePlay = Mode.CatchFlag;
            // In Room, this connects to the listener that was started before Level was called.
            GameApp.GetInstance().CreateNetwork();
        }
        new GameObject("GameAudio").AddComponent<AudioManager>();
        GameWorld world = GameWorld.GetInstance();
        world.Init();
        world.FirstTimeGameLoad();
        // Set before InitLocalPlayer so the player is built with this chain skill.
        world.GetSerializedPlayer().TakedSkill = (int)chainSkill;
        world.InitLocalPlayer();
        Resources.RegisterPrefab("UI/AchievementPopup", typeof(UIAchievementPopup));
        Resources.RegisterPrefab("IAP/IAP", typeof(ZombieIAP));
        HUDManager.GetInstance().Init();

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CharacterController>();
        camera.tag = "MainCamera";
        // From (0,10,-10), looking at the origin means looking along (0,-10,10), 45 degrees down.
        camera.transform.position = new Vector3(0, 10, -10);
        camera.transform.LookAt(Vector3.zero);
        GameObject hud = new GameObject("HUD");
        // The HUD stays inactive until every part and button below is in place; SetActive(true) at
        // the end wakes its components with all of them there.
        hud.SetActive(false);
        hud.AddComponent<UIRoot>();
        InGameHUD parts = hud.AddComponent<InGameHUD>();
        // Fill has to leave the HUD's object fields set, since the lines below add components to
        // BuffIcon, MoveStick and the other parts.
        Fill(parts);
        Fill(parts.mComboManage);
        parts.BuffIcon.AddComponent<UILabel>();
        parts.RemotePlayerName.AddComponent<UILabel>();
        Fill(parts.MoveStick.AddComponent<MoveStick>());
        parts.RestartPopup.gameObject.SetActive(false);
        GameObject weaponButton = new GameObject("ChangeWeapon");
        // Placed under the HUD so it becomes active with it; the bomb test finds it by name, and
        // GameObject.Find only returns active objects.
        weaponButton.transform.parent = hud.transform;
        weaponButton.AddComponent<UIButtonSkill>().ButtonType = ESkillButtonType.CHANGE_WEAPON;
        parts.BombIcon.transform.parent = weaponButton.transform;
        UIButtonSkill skillButton = parts.PlayerSkillButton.AddComponent<UIButtonSkill>();
        skillButton.Icon = parts.PlayerSkillButton.AddComponent<UISprite>();
        skillButton.FilledSprite = new GameObject("fill").AddComponent<UISprite>();
        parts.AssistantPortrait = new GameObject[] { new GameObject("a1"), new GameObject("a2") };
        parts.AssistantSkillButton = new GameObject[] { new GameObject("s1"), new GameObject("s2") };
        parts.AssistantSkillSprite = new UISprite[2];
        for (int i = 0; i < 2; i++)
        {
            parts.AssistantSkillSprite[i] = parts.AssistantSkillButton[i].AddComponent<UISprite>();
            UIButtonSkill button = parts.AssistantSkillButton[i].AddComponent<UIButtonSkill>();
            // The two assistant buttons get SKILL2 and the value after it; the huge-player test
            // clicks the second.
            button.ButtonType = ESkillButtonType.SKILL2 + i;
            button.Icon = parts.AssistantSkillSprite[i];
            button.FilledSprite = new GameObject("fill").AddComponent<UISprite>();
            parts.AssistantPortrait[i].AddComponent<UIFilledSprite>();
            parts.AssistantPortrait[i].AddComponent<UILabel>();
            GameObject icon = new GameObject("Icon");
            icon.AddComponent<UISprite>();
            icon.transform.parent = parts.AssistantPortrait[i].transform;
        }
        foreach (GameObject portrait in new GameObject[] { parts.PlayerPortrait, parts.AssistantPortrait[0], parts.AssistantPortrait[1] })
            portrait.AddComponent<UIDangerous>().tweenScale = portrait.AddComponent<TweenScale>();
        parts.PlayerDeadPopup.FailSprite = new GameObject("fail");
        Resources.RegisterPrefab("UI/ScreenText", typeof(UILabel), typeof(UIScreenText));
        // One slot for each value from 0 through WEAPON, each filled by loading the same
        // screen-text prefab.
        parts.ScreenText = new GameObject[(int)HUDManager.EScreen2DText.WEAPON + 1];
        for (int i = 0; i < parts.ScreenText.Length; i++)
        {
            parts.ScreenText[i] = Resources.Load("UI/ScreenText") as GameObject;
        }
        // The spray bullet prefab, used when the Spray skill is cast.
        Resources.RegisterPrefab(PrefabName.SPRAY_BULLET, typeof(BoxCollider), typeof(Spray));
        hud.SetActive(true);

        GameObject events = new GameObject("EventParams");
        events.tag = "EventParams";
        Serialized(events.AddComponent<EventParameter>(), 0);
        new GameObject("LevelSetting").AddComponent<LevelSetting>();
        world.InitLevelSetting();
        new GameObject("GameLogic").AddComponent<GameLogic>();
        GameLogic.GetInstance().Begin();
        LocalPlayer player = world.GetLocalPlayer();
        // The body is set before Init, and the camera is set up on the player only after he has
        // both.
        player.SetObject(PlayerBody("player", 1, "InfectVolume", "PoisonGasVolume"));
        player.Init();
        TopviewCamera.GetInstance().SetupMainCamera(player);
        world.SetupAllCharacters();
        world.BeginBattle();
        return player;
    }

    static Touch Finger(TouchPhase phase, float x, float y)
    {
        Touch touch = new Touch();
        touch.phase = phase;
        touch.position = new Vector2(x, y);
        return touch;
    }

    [Fact]
    public void AFinishedCutScenePutsThePlayerAboveTheBoatsNewPlaceOnceAndLetsHimMoveOn()
    {
        LocalPlayer player = Level();
        // Paused so that no spawned enemies take part in the cut scene.
        EnemySpawnManager.GetInstance().Pause();
        GameObject islands = Hidden("FloatingIsland");
        FloatingIsland floating = islands.AddComponent<FloatingIsland>();
        floating.boat = new GameObject("boat");
        floating.boat.AddComponent<Animation>();
        floating.IslandList.Add(new GameObject("island0"));
        floating.IslandList.Add(new GameObject("island1"));
        floating.IslandSpawnList.Add(new GameObject("spawn"));
        floating.CutSceneIslands.Add(new GameObject("cut1"));
        floating.CutScenePoints.Add(new GameObject("point1"));
        // Activated only after the boat, the islands, the spawn point, the cut-scene island and
        // the cut-scene point are listed, so FloatingIsland wakes with all of them in place.
        islands.SetActive(true);
        // The spawn manager's private trigger table, reached by reflection and keyed by name; the
        // test stores a trigger under the cut scene's start name, steps once, then swaps it for
        // the finish name.
        IDictionary waves = (IDictionary)typeof(EnemySpawnManager).GetField("m_TriggerList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(EnemySpawnManager.GetInstance());
        waves["cut scene1"] = new EnemySpawnTrigger();
        Engine.Step();
        waves.Clear();
        waves["cut scene1 finish"] = new EnemySpawnTrigger();
        Engine.Step();
        // After the finish step, the player has been lifted high above the boat's new place.
        Assert.True(player.GetPosition().y > 90f);

        // Moved back to the origin, the player must stay below 10 after one more step, which shows
        // the lift happens only once.
        player.SetPosition(Vector3.zero);
        Engine.Step();
        Assert.True(player.GetPosition().y < 10f);
    }

    [Fact]
    public void ATouchOnTheLeftMovesAndTurnsThePlayerAndFireAimsAtTheEnemyThatWay()
    {
        LocalPlayer player = Level();
        Engine.Step();

        // The stick centres under a new touch on the left; dragged to the right, the player runs right.
        Input.SetTouches(Finger(TouchPhase.Began, 200, 300));
        Engine.Step();
        // Fifteen steps with the finger held 100 pixels to the right of where it touched down.
        for (int i = 0; i < 15; i++)
        {
            Input.SetTouches(Finger(TouchPhase.Moved, 300, 300));
            Engine.Step();
        }
        Assert.Same(Player.MOVE_STATE, player.CurrentState);
        Assert.True(player.GetPosition().x > 1f);
        // A dot product above 0.9 means facing within about 26 degrees of the x axis.
        Assert.True(Vector3.Dot(player.GetTransform().forward, Vector3.right) > 0.9f);

        // Fire aims at the enemy ahead within reach, not at the nearer one behind.
        Enemy ahead = Spawn(ECreatureType.SOLDIER_ENEMY, player.GetPosition() + new Vector3(3, 0, 0));
        Spawn(ECreatureType.SOLDIER_ENEMY, player.GetPosition() + new Vector3(-2, 0, 0));
        GameObject fire = new GameObject("Fire");
        fire.AddComponent<RightJoystickManage>();
        // Waits out the enemies' invisible time after birth, plus 0.1 seconds.
        Run(Enemy.InvisibleTimeAfterBorn + 0.1f);
        // The fire control is pressed the way the UI does it, with OnPress(true).
        fire.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
        Engine.Step();
        Assert.Same(Player.MELEE_ATTACK_STATE, player.CurrentState);
        Assert.True(ahead == player.HelpAttackTarget);
    }

    // The taken chain skill cast with the HUD's skill button at a soldier three steps ahead.
    static Enemy CastAtASoldier(LocalPlayer player)
    {
        // Three units along z; the rush test then checks that the player ends up past z 3.
        Enemy soldier = Spawn(ECreatureType.SOLDIER_ENEMY, player.GetPosition() + new Vector3(0, 0, 3));
        Run(Enemy.InvisibleTimeAfterBorn + 0.1f);
        InGameHUD.GetInstance().PlayerSkillButton.SendMessage("OnClick");
        return soldier;
    }

    [Fact]
    public void FartStunsTheEnemiesAround()
    {
        LocalPlayer player = Level(ESkillType.Fart);
        Enemy soldier = CastAtASoldier(player);
        Assert.Same(Player.PLAYER_FART_STATE, player.CurrentState);
        Run(1f);
        // Below 100, the HP that Level sets in FightConfig.
        Assert.True(soldier.Hp < 100);
        Assert.True(soldier.IsInStunState());
    }

    [Fact]
    public void SprayHitsTheEnemyAheadAndEndsAfterItsDuration()
    {
        LocalPlayer player = Level(ESkillType.Spray);
        Enemy soldier = CastAtASoldier(player);
        Assert.Same(Player.PLAYER_SPRAY_STATE01, player.CurrentState);
        // Spray reaches its second state within 2.5 seconds and returns to idle within another
        // 2.5.
        Run(2.5f);
        Assert.Same(Player.PLAYER_SPRAY_STATE02, player.CurrentState);
        Assert.True(soldier.Hp < 100);
        Run(2.5f);
        Assert.Same(Player.PLAYER_IDLE, player.CurrentState);
    }

    [Fact]
    public void CrazyRushDashesForwardThroughTheEnemy()
    {
        LocalPlayer player = Level(ESkillType.CrazyRush);
        Enemy soldier = CastAtASoldier(player);
        Assert.Same(Player.PLAYER_CRAZY_RUSH_STATE01, player.CurrentState);
        Run(1.5f);
        // Past z 3, where the soldier stood, so the rush carried the player through him.
        Assert.True(player.GetPosition().z > 3f);
        Assert.True(soldier.Hp < 100);
    }

    [Fact]
    public void AnArchersArrowFliesToThePlayerAndHurtsHim()
    {
        LocalPlayer player = Level();
        // The body of the archer's arrow.
        Resources.RegisterPrefab("Entity/Bullet", typeof(SphereCollider));
        // 10 units away, inside the attack range of 20 that Level gives every creature.
        Spawn(ECreatureType.ARCHER_ENEMY, new Vector3(0, 0, 10));
        Run(3f);
        Assert.True(player.Hp < player.MaxHp);
    }

    [Fact]
    public void ABombPickedUpAndThrownWithTheWeaponButtonBlastsTheUnitInRange()
    {
        TcpClient server;
        LocalPlayer player = Room(out server);
        using (server)
        {
            Enemy target = Spawn(ECreatureType.SOLDIER_ENEMY, player.GetPosition() + new Vector3(0, 0, 3));
            Run(Enemy.InvisibleTimeAfterBorn + 0.1f);
            // Six bytes: an int 0, the damage type byte and a byte of 10.
            BytesBuffer bomb = new BytesBuffer(6);
            bomb.AddInt(0);
            bomb.AddByte((byte)DamageType.Damage_Stun);
            bomb.AddByte(10);
            Send(server, EResponseID.MakeBomb, bomb.GetBytes());
            // The game answers the new bomb by asking to pick it up from slot 0, the only slot.
            Assert.Equal(0, Await(server, (short)ENetworkCommand.PC_PickUpBomb).ReadByte());
            BytesBuffer picked = new BytesBuffer(5);
            picked.AddByte(0);
            picked.AddInt(7);
            // The server grants the pickup with slot 0 and the 7 named as the local player's
            // channel.
            Send(server, EResponseID.PickUpBomb, picked.GetBytes());
            Pump(() => player.HasBomb);

            // Found by name, which works because the HUD is active; the click throws the bomb
            // being held.
            GameObject.Find("ChangeWeapon").SendMessage("OnClick");
            Assert.False(player.HasBomb);
            // The throw frame carries 7, and a hit frame has to follow for the soldier in range.
            Assert.Equal(7, Await(server, 215).ReadInt());
            Await(server, (short)ENetworkCommand.PC_BombHitPlayer);
        }
    }

    [Fact]
    public void TheHugePlayersSkillButtonsCastTheirSlotsSkillAndShowItsCooldown()
    {
        TcpClient server;
        LocalPlayer player = Room(out server);
        using (server)
        {
            // The recruit, with no team or colour skill, joins before the player is made huge.
            Recruit(ESkillType.TeamSkillNone, ESkillType.TeamSkillNone);
            MakeHuge(server);
            UIButtonSkill gas = InGameHUD.GetInstance().PlayerSkillButton.GetComponent<UIButtonSkill>();

            gas.SendMessage("OnClick");
            Assert.Same(Player.ONLINE_POISON_GAS_STATE, player.CurrentState);
            // Waits for the gas cast to end; one more step then lets the button show its cooldown.
            Pump(() => player.CurrentState != Player.ONLINE_POISON_GAS_STATE);
            Engine.Step();
            // Asserted right after the cast: the fill sprite is shown and more than half full, and
            // a click during that time does not start the gas again.
            Assert.True(gas.FilledSprite.gameObject.activeSelf && gas.FilledSprite.fillAmount > 0.5f);
            gas.SendMessage("OnClick");
            Assert.NotSame(Player.ONLINE_POISON_GAS_STATE, player.CurrentState);

            // The second assistant button, SKILL2 plus 1, casts the crazy rush in the huge form.
            InGameHUD.GetInstance().AssistantSkillButton[1].SendMessage("OnClick");
            Assert.Same(Player.ONLINE_CRAZY_RUSH, player.CurrentState);
        }
    }
}
