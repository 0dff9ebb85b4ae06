/*
 * Drives the battle code through xUnit facts, each starting from a fresh world built by NewWorld
 * and a scene assembled by hand from bare game objects. Helpers create creatures, leaders,
 * zombies, the HUD, the survival arena and the local player. Time advances only through Run, which
 * calls Engine.Step and then a per-frame callback until the given seconds have passed. Tests then
 * assert on states, counts, levels and currencies. Several tests read shared singletons such as
 * GameWorld, CreatureParameter, GameScene and EnemySpawnManager, so each one sets up what it needs
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

public class BattleTests
{
    // A world whose configuration object carries plain creature numbers: every creature has 100
    // hp, 10 attack, melee range 3 and follows the growth columns given.
    static GameWorld NewWorld()
    {
        // The creature and experience values are changed on the configuration object before any
        // manager is initialised, so every creature created later reads these numbers.
        CreatureParameter param = Config();
        foreach (CreatureParam c in param.mCreatureParams)
        {
            c.mParams[(int)EParamName.MOVE_SPEED] = 5;
            c.mParams[(int)EParamName.MELEE_ATTACK_RANGE] = 3;
            c.mParams[(int)EParamName.ATTACK_RANGE] = 3;
            c.mParams[(int)EParamName.HATRED_SCALE] = 1;
            c.mParams[(int)EParamName.HP_UPGRADE] = 10;
        }
        // Every experience row gets column 0 set to 10 and column 1 set to a rising threshold of i
        // * 100, so row 0 is 0, row 1 is 100, row 2 is 200. Tests that need a bigger value
        // overwrite row 0's column 0.
        for (int i = 0; i < param.m_Experiences.Length; i++)
        {
            param.m_Experiences[i].m_ExperienceColumn[0] = 10;
            param.m_Experiences[i].m_ExperienceColumn[1] = i * 100;
        }
        // The managers are initialised in this order and the world comes last; the audio manager
        // is attached to a fresh GameObject rather than initialised through a singleton call.
        GameApp.GetInstance().Init();
        ObjectPool.sGetInstance().Init();
        new GameObject("GameAudio").AddComponent<AudioManager>();
        VFXManager.GetInstance().Init();
        GameWorld.GetInstance().Init();
        return GameWorld.GetInstance();
    }

    /// <summary>
    /// The body is named after the creature type. The result is cast with as, so a created creature
    /// that is not a T comes back as null.
    /// </summary>
    static T Spawn<T>(ECreatureType type, Vector3 position) where T : GameUnit
    {
        return GameWorld.GetInstance().CreateCreatureWithGameObject(position, Quaternion.identity, type, Body(type.ToString())) as T;
    }

    static Assistant Zombie(Player leader, Vector3 position)
    {
        // The two child objects are attached before CreateCreatureWithGameObject, so they already
        // exist when the creature is built from the body.
        GameObject body = Body("zombie");
        new GameObject("Position1").transform.parent = body.transform;
        new GameObject("Position2").transform.parent = body.transform;
        Assistant zombie = GameWorld.GetInstance().CreateCreatureWithGameObject(position, Quaternion.identity, ECreatureType.SOLDIER_ZOMBIE, body) as Assistant;
        // The leader is set before Init.
        zombie.SetLeader(leader);
        zombie.Init();
        return zombie;
    }

    static Player Leader(Vector3 position)
    {
        // The leader is a bare Player placed on its own body; it is never added to the world's
        // player list here.
        Player leader = new Player();
        leader.SetObject(Body("leader"));
        leader.SetPosition(position);
        return leader;
    }

    static void Run(float seconds, System.Action everyFrame)
    {
        // The end time is fixed once at the start, and the loop ends only as Time.time passes it.
        // It relies on Engine.Step advancing Time.time, and everyFrame runs after each step.
        for (float end = Time.time + seconds; Time.time < end; )
        {
            Engine.Step();
            everyFrame();
        }
    }

    [Fact]
    public void EnemyTargetsWhoItHatesThenTheNearestAndAttacksInRange()
    {
        GameWorld world = NewWorld();
        world.InitLocalPlayer();
        Player leader = Leader(new Vector3(50, 0, 0));
        Assistant far = Zombie(leader, Vector3.zero);
        Assistant near = Zombie(leader, Vector3.zero);
        // The order matters: far joins the world before the soldier is spawned and near joins
        // after. The soldier therefore first targets far even though near is later placed closer
        // (2 units against 10).
        world.AddPlayer(far);
        // Born, the soldier takes a dislike to the only unit there.
        Soldier soldier = Spawn<Soldier>(ECreatureType.SOLDIER_ENEMY, Vector3.zero);
        world.AddPlayer(near);
        near.GetTransform().position = new Vector3(2, 0, 0);
        far.GetTransform().position = new Vector3(10, 0, 0);

        Assert.True(far == soldier.GetTarget(true));
        // With far deactivated, the next target the test expects is the nearest remaining unit.
        far.GetObject().SetActive(false);
        Assert.True(near == soldier.GetTarget(true));

        // One second and a bit of plain engine time passes before the soldier is told to choose a
        // skill and start its attack.
        Run(1.1f, delegate { });
        soldier.HandleMessage(EConditionMessage.EChooseSkill);
        Assert.True(soldier.TryStartAttack());
        Assert.True(soldier.InAttackState());
    }

    [Fact]
    public void BossIgnoresHitsUntilHeavyDamageAndPicksASkillWhenTold()
    {
        NewWorld();
        // HpEnterStun of 0.2 means a fifth of the boss's hp. With the 100 hp this test expects,
        // losing 20 or more is the heavy damage that stuns.
        CreatureParameter.GetInstance().BossStoneGiant.HpEnterStun = 0.2f;
        // The SKILL parameter is set to 1 for the stone giant so that a skill is picked when it is
        // told to choose one.
        GameWorld.GetInstance().GetParam(ECreatureType.STONE_GIANT).mParams[(int)EParamName.SKILL] = 1f;
        GameObject body = Body("StoneGiant");
        // Each named bone gets a collider and a renderer as a child of the body, so the boss finds
        // its fist, recover and stone parts when it is created from it.
        foreach (string bone in new string[] { BoneName.StoneGiantFist, BoneName.StoneGiantRecover, BoneName.StoneObject })
        {
            GameObject weapon = new GameObject(bone);
            weapon.AddComponent<SphereCollider>();
            weapon.AddComponent<Renderer>();
            weapon.transform.parent = body.transform;
        }
        StoneGiant boss = GameWorld.GetInstance().CreateCreatureWithGameObject(Vector3.zero, Quaternion.identity, ECreatureType.STONE_GIANT, body) as StoneGiant;
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.skillType = ESkillType.PlayerNormalAttack;

        Run(1.1f, delegate { });
        boss.HandleMessage(EConditionMessage.EChooseSkill);
        Assert.True(boss.CurrentSkill != null && boss.CurrentSkill != boss.HelpAttackSkill);

        // Trace: 10 lost leaves 90, below the 0.2 threshold, so OnHpChange reports nothing and a
        // player normal attack still cannot put the boss into its hit state. A further 15 makes 25
        // lost, past 20, so OnHpChange returns true and the boss is stunned.
        boss.Hp -= 10;
        Assert.False(boss.OnHpChange());
        Assert.False(boss.CanChangeToHitState(dp));
        boss.Hp -= 15;
        Assert.True(boss.OnHpChange());
        Assert.True(boss.IsInStunState());
    }

    [Fact]
    public void AssistantFollowsItsLeaderWhenLeftBehindAndTeleportsToItWhenFarOverGround()
    {
        GameWorld world = NewWorld();
        world.InitLocalPlayer();
        // The box is centred at y = -1.5 with height 1, so its top is at y = -1 below the units.
        // It is 400 wide, so a leader at x = 120 is still over ground.
        BoxCollider ground = new GameObject("ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(0, -1.5f, 0);
        ground.size = new Vector3(400, 1, 400);
        Player leader = Leader(Vector3.zero);
        Assistant zombie = Zombie(leader, Vector3.zero);
        world.AddPlayer(zombie);
        // The zombie's Update and LateUpdate are called by hand each frame, after the engine step.
        System.Action frame = delegate { zombie.Update(); zombie.LateUpdate(); };
        // Half a second beside the leader lets the zombie settle before the leader moves away.
        Run(0.5f, frame);

        leader.SetPosition(new Vector3(20, 0, 0));
        Run(0.5f, frame);
        Assert.True(zombie.mState == Assistant.ASSISTANT_FOLLOW_STATE);
        // The squared distance is sampled after entering the follow state and checked again a
        // second later to show the zombie closes in.
        float before = zombie.GetLeaderDistanceSqr();
        Run(1f, frame);
        Assert.True(zombie.GetLeaderDistanceSqr() < before);

        // Left far behind, over the ground, it is put beside its leader at once.
        leader.SetPosition(new Vector3(120, 0, 0));
        // A single step and frame are enough: the leader at x = 120 is far enough away that the
        // test expects a jump rather than a walk. A squared distance under 25 means within 5
        // units.
        Engine.Step();
        frame();
        Assert.True(zombie.GetLeaderDistanceSqr() < 25);
    }

    [Fact]
    public void AKillDropsTheEnemysMoneyAndItsExperienceRaisesTheTeamsLevelsAndStatsUpToTheCap()
    {
        GameWorld world = NewWorld();
        Hud();
        world.InitLocalPlayer();
        // Both loot prefabs are registered before LootManager.Init, so the manager can build money
        // and rune drops.
        Resources.RegisterPrefab("Loot/money", typeof(LootMoney));
        Resources.RegisterPrefab("Loot/health_rune", typeof(LootEnegy));
        // With a Money rate of 1 and Divid 3, the test expects each kill to drop money split into
        // 3 LootMoney pieces.
        CreatureParameter.GetInstance().LootRate.Money = 1f;
        CreatureParameter.GetInstance().LootRate.Divid = 3;
        LootManager.GetInstance().Init();
        Assistant zombie = Spawn<Assistant>(ECreatureType.SOLDIER_ZOMBIE, Vector3.zero);
        zombie.SetLeader(world.GetLocalPlayer());
        // The zombie is set up from its enemy data after its leader is set to the local player.
        zombie.SimpleInitFromEnemy();
        Experience first = CreatureParameter.GetInstance().m_Experiences[0];
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.damage = 1000;

        // Row 0's column 0 is raised to 250 before the first kill. From a start of level 1, the
        // test expects that kill to reach level 3 and a MaxHp of 120.
        first.m_ExperienceColumn[0] = 250;
        // A 1000-damage hit kills the spawned soldier outright; the zombie is passed to OnHit as
        // the attacker.
        Spawn<Soldier>(ECreatureType.SOLDIER_ENEMY, new Vector3(2, 0, 0)).OnHit(zombie, dp);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<LootMoney>().Length);
        Assert.Equal(3, zombie.Level);
        Assert.Equal(120, zombie.MaxHp);
        // With 100000 the second kill overshoots every threshold. The level must stop at
        // MAX_LEVEL, and the experience must be held at that level's upgrade amount instead of the
        // full sum.
        first.m_ExperienceColumn[0] = 100000;
        Spawn<Soldier>(ECreatureType.SOLDIER_ENEMY, new Vector3(2, 0, 0)).OnHit(zombie, dp);
        Assert.Equal(CreatureParameter.MAX_LEVEL, zombie.Level);
        Assert.Equal(CreatureParameter.GetInstance().GetExperienceInUpgrade(CreatureParameter.MAX_LEVEL), (int)zombie.Experience);
    }

    [Fact]
    public void AChestsMoneyIsDroppedAndItsMithrilIsKeptAtTheEnd()
    {
        GameWorld world = NewWorld();
        world.InitLocalPlayer();
        Resources.RegisterPrefab("Loot/money", typeof(LootMoney));
        Resources.RegisterPrefab("Loot/health_rune", typeof(LootEnegy));
        LootManager.GetInstance().Init();

        // An empty WeaponLoot array gives no weapon drops. A MithrilLoot of 1 grants the 5
        // mithril, and 100 gold is expected to drop as four LootMoney pieces.
        SurvivalData data = new SurvivalData { WeaponLoot = new float[0], GoldNum = 100, MithrilLoot = 1f, MithrilNum = 5 };
        new SurvivalChest(data, new GameObject("chest")).Open();
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<LootMoney>().Length);
        // Mithril is read before EndBattle because the chest's 5 are credited only when the battle
        // ends.
        int mithril = world.WorldEconomic.TotalMithril;
        world.EndBattle();
        Assert.Equal(mithril + 5, world.WorldEconomic.TotalMithril);
    }

    [Fact]
    public void InfectedEnemyRisesAsAZombieThatLeaves()
    {
        GameWorld world = NewWorld();
        world.InitLocalPlayer();
        // The zombie prefab is registered first so that the conversion can create the risen
        // zombie.
        Resources.RegisterPrefab("Assistant/SoldierZombie", typeof(Animator), typeof(CharacterController));
        Soldier soldier = Spawn<Soldier>(ECreatureType.SOLDIER_ENEMY, new Vector3(3, 0, 0));

        world.AddConvertedEnemy(soldier);
        Assert.False(soldier.InPlayingState());
        // The risen zombie is found by the prefab name in its object name and must stand where the
        // soldier stood, at (3, 0, 0).
        GameObject zombie = Array.Find(UnityEngine.Object.FindObjectsOfType<GameObject>(), go => go.name.Contains("SoldierZombie"));
        Assert.True(zombie != null && zombie.transform.position == new Vector3(3, 0, 0));
    }

    [Fact]
    public void WavePointSpawnsItsEnemiesAndIsOverWhenTheyAreGone()
    {
        NewWorld();
        Resources.RegisterPrefab("Enemy/Soldier", typeof(Animator), typeof(CharacterController));
        EnemySpawnPoint point = new GameObject("point").AddComponent<EnemySpawnPoint>();
        // The point is active, spawns soldiers every 0.2 s and holds 2 in all. Each 0.3 s run
        // therefore adds exactly one.
        point.setInfo(ECreatureType.SOLDIER_ENEMY, 0.2f, 2, EnemySpawnStatus.ACTIVE);

        Dictionary<string, Enemy> enemies = GameScene.GetInstance().GetEnemies();
        int before = enemies.Count;
        Run(0.3f, point.UpdateSpawn);
        Assert.Equal(before + 1, enemies.Count);
        Run(0.3f, point.UpdateSpawn);
        Assert.Equal(before + 2, enemies.Count);
        // After its second spawn the point's status is OVER, yet isOver stays false while its
        // enemies are still alive.
        Assert.Equal(EnemySpawnStatus.OVER, point.m_ESpawnStatus);
        Assert.False(point.isOver);
        // The loop runs over a copy of the values, so it does not depend on the dictionary staying
        // unchanged while enemies are deactivated.
        foreach (Enemy enemy in new List<Enemy>(enemies.Values))
        {
            enemy.Deactivate();
        }
        // isOver turns true only after the scene's LateUpdate has run with the enemies gone.
        GameScene.GetInstance().LateUpdate();
        Assert.True(point.isOver);
    }

    // The survival arena as its scene holds it: every wave of the enemies given, a sub-scene with
    // its spawn points, portal and start, and the event graph in which the block "begin" starts
    // the wave "wave", whose end leads back to the block. The battle begins (the last run was paid and ended).
    static InfinityLevel Arena(int points, params EnemyData[] enemies)
    {
        // The sub-mode is set to Arena_Survival before the local player and the level setting are
        // initialised.
        GameWorld world = GameWorld.GetInstance();
        GameApp.GetInstance().GetGameMode().SubModePlay = SubMode.Arena_Survival;
        world.InitLocalPlayer();
        world.GetLocalPlayer().SetObject(Body("player"));
        new GameObject("LevelSetting").AddComponent<LevelSetting>();
        world.InitLevelSetting();
        EventParameter events = new GameObject("EventParams").AddComponent<EventParameter>();
        // Block "begin" moves to wave "wave" and the wave moves back to "begin". The wave's
        // WaveInfoParam list starts empty.
        events.m_BlockParams = new List<BlockParam> { new BlockParam { ID = "begin", MoveTo = new List<string> { "wave" }, m_BlockParam = new List<BlockInfoParam>(), m_OnTrigger = new EnemySpawnTrigger(), m_OffTrigger = new EnemySpawnTrigger() } };
        events.m_WaveParams = new List<WaveParam> { new WaveParam { ID = "wave", MoveTo = new List<string> { "begin" }, m_WaveParam = new List<WaveInfoParam>(), m_OnTrigger = new EnemySpawnTrigger(), m_OffTrigger = new EnemySpawnTrigger() } };
        SurvivalSubScene sub = new GameObject("sub").AddComponent<SurvivalSubScene>();
        sub.levelEntry = new GameObject("entry");
        // The level entry starts inactive; the tests use its becoming active as the sign that the
        // portal has opened.
        sub.levelEntry.SetActive(false);
        sub.playerSpawnPoint = new GameObject("start");
        // Each spawn point is its own GameObject carrying an EnemySpawnPoint, one per requested
        // point.
        sub.spawnPoints = new GameObject[points];
        for (int i = 0; i < points; i++)
        {
            sub.spawnPoints[i] = new GameObject("point" + i);
            sub.spawnPoints[i].AddComponent<EnemySpawnPoint>();
        }
        GameObject arena = new GameObject("arena");
        // The arena object is kept inactive while SurvivalParameter and InfinityLevel are added
        // and filled. Unity defers their Awake until SetActive(true), so they wake with the
        // sub-scenes and data already in place.
        arena.SetActive(false);
        SurvivalParameter survival = Serialized(arena.AddComponent<SurvivalParameter>(), 0);
        // All five survival data entries are the same: level 4 with the given enemies and no elite
        // loot.
        survival.SurvivalData = new SurvivalData[5];
        for (int i = 0; i < survival.SurvivalData.Length; i++)
        {
            survival.SurvivalData[i] = new SurvivalData { Level = 4, EnemyDataList = new List<EnemyData>(enemies), EliteLoot = new float[0] };
        }
        InfinityLevel infinity = arena.AddComponent<InfinityLevel>();
        infinity.m_SubScenes = new SurvivalSubScene[] { sub };
        arena.SetActive(true);
        world.BeginBattle();
        // The spawn manager is ended and initialised again after BeginBattle.
        EnemySpawnManager.GetInstance().End();
        EnemySpawnManager.GetInstance().Init();
        return infinity;
    }

    [Fact]
    public void ASurvivalRunThatClearsThreeWavesAndEndsIsShownAndPaidForThree()
    {
        GameWorld world = NewWorld();
        Hud();
        Resources.RegisterPrefab("Enemy/Priest", typeof(Animator), typeof(CharacterController));
        Resources.RegisterPrefab("UI/SurvivalResult", typeof(UISurvivalResult));
        // The result page is taken from the registered prefab. It and its three reward cards are
        // filled before the run so the end screen can be shown.
        UISurvivalResult page = (Resources.Load("UI/SurvivalResult") as GameObject).GetComponent<UISurvivalResult>();
        Fill(page);
        foreach (GameObject card in new GameObject[] { page.waveReward, page.waveBonus, page.waveBonus2 })
        {
            Fill(card.AddComponent<UISurvivalReward>());
        }
        InfinityLevel arena = Arena(1, new EnemyData(SurvialEnemyType.Priest, 1));
        // Mithril expected at the end: the wave-count reward starts at wave 1 and repeats every
        // wave at 10, giving 3 × 10 = 30 for three waves. The first-time reward first comes at
        // wave 3 and adds 7, for 37 in all.
        arena.m_SurvivalParameter.m_WaveCountReward = new WaveCountReward { InitWaveCount = 1, WaveInterval = 1, InitMirthrilCount = 10 };
        arena.m_SurvivalParameter.m_FirstTimeReward = new FirstTimeReward { InitWaveCount = 3, WaveInterval = 5, InitMithrilCount = 7 };
        GameObject fadeObject = new GameObject("fade");
        fadeObject.AddComponent<TweenAlpha>();
        NextLevelFade fade = fadeObject.AddComponent<NextLevelFade>();
        int mithril = world.WorldEconomic.TotalMithril;

        // Each wave's enemy comes at the wave's level; killed, it ends the wave and the portal
        // opens; passing it leads to the next wave.
        for (int wave = 1; wave <= 3; wave++)
        {
            // A second and a half of spawn updates brings in the wave's priest at the survival
            // data's level of 4.
            Run(1.5f, EnemySpawnManager.GetInstance().Update);
            Assert.Equal(4f, world.LevelSetting.mEnemyLevel);
            foreach (Enemy enemy in new List<Enemy>(GameScene.GetInstance().GetEnemies().Values))
            {
                enemy.Deactivate();
            }
            // After the enemies are deactivated, LateUpdate and a short spawn update are needed
            // before the portal shows as open.
            GameScene.GetInstance().LateUpdate();
            Run(0.1f, EnemySpawnManager.GetInstance().Update);
            Assert.True(arena.CurrentSubScene.levelEntry.activeSelf);
            // The entry is hidden again so the next wave's check sees it open afresh. The level
            // fade is shown between waves, but not after the third.
            arena.CurrentSubScene.levelEntry.SetActive(false);
            if (wave < 3)
            {
                fade.Show();
                Run(1f, delegate { });
            }
        }

        GameObject quit = new GameObject("quit");
        quit.AddComponent<HUDButton>().HUDButtonType = HUDButtonType.QUIT;
        // Clicking quit and stepping once shows the result page with a wave count of 3. It also
        // records the count and pays the mithril.
        quit.SendMessage("OnClick");
        Engine.Step();
        Assert.Equal("3", UnityEngine.Object.FindObjectsOfType<UISurvivalResult>()[0].waveCount.text);
        Assert.Equal(3, GameApp.GetInstance().GetGlobalState().SurivivalWaveCount);
        Assert.Equal(mithril + 30 + 7, world.WorldEconomic.TotalMithril);
    }

    [Fact]
    public void ASurvivalWavePlacesAnEnemyWhosePointIsTakenAtAnotherPoint()
    {
        NewWorld();
        Hud();
        List<EnemyData> enemies = new List<EnemyData>();
        // One EnemyData of amount 1 is made for every SurvialEnemyType, and the arena gets one
        // spawn point for each.
        foreach (SurvialEnemyType type in Enum.GetValues(typeof(SurvialEnemyType)))
        {
            enemies.Add(new EnemyData(type, 1));
        }
        Arena(enemies.Count, enemies.ToArray());
        // The wave's on-trigger delay of 100 s is far longer than the 0.1 s run, so the check
        // reads only the wave's placement list.
        EventParameter.GetInstance().m_WaveParams[0].m_OnTrigger.m_Delay = 100;

        Run(0.1f, EnemySpawnManager.GetInstance().Update);
        List<WaveInfoParam> placed = EventParameter.GetInstance().m_WaveParams[0].m_WaveParam;
        // Every enemy type must get its own entry, each with an amount of 1, even though the point
        // chosen first may already be taken.
        Assert.Equal(enemies.Count, placed.Count);
        Assert.All(placed, p => Assert.Equal(1, p.m_Amount));
    }

    [Fact]
    public void AWavesBannerShowsAsTheWaveBeginsAndHidesWhenItsTweensEnd()
    {
        NewWorld();
        Hud();
        Resources.RegisterPrefab("Enemy/Priest", typeof(Animator), typeof(CharacterController));
        UISurvivalHUD banners = Hidden("SurvivalHUD").AddComponent<UISurvivalHUD>();
        banners.startWaveLocalizeID = "ARENA_SPWAVE";
        // The same NextLevelFade serves as both levelFade and levelFadeIn. Hidden objects let the
        // HUD be built before it is activated.
        banners.levelFade = banners.levelFadeIn = Hidden("Fade").AddComponent<NextLevelFade>();
        Fill(banners);
        // As the prefab sets them, the banner's tweens report their end to the HUD.
        foreach (UITweener tween in new UITweener[] { banners.startWave.gameObject.AddComponent<TweenPosition>(), banners.startWave.gameObject.AddComponent<TweenScale>() })
        {
            tween.eventReceiver = banners.gameObject;
            tween.callWhenFinished = "OnWaveStart";
        }
        // The HUD is activated only after its tweens point at it, so its waking sees the whole
        // banner.
        banners.gameObject.SetActive(true);
        // A WaveInterval of 5 on the first-time reward keeps that reward off the first wave.
        Arena(1, new EnemyData(SurvialEnemyType.Priest, 1)).m_SurvivalParameter.m_FirstTimeReward.WaveInterval = 5;

        Run(0.1f, EnemySpawnManager.GetInstance().Update);
        // The banner shows within 0.1 s of the wave starting. It is hidden again by OnWaveStart
        // once its tweens finish, within the following second.
        Assert.True(banners.startWave.gameObject.activeSelf);
        Run(1f, EnemySpawnManager.GetInstance().Update);
        Assert.False(banners.startWave.gameObject.activeSelf);
    }

    // A page script on its object with its parts, woken once they are in place.
    static T Built<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // The object stays inactive while the script is added and filled, so its Awake runs only
        // on SetActive(true) with every part set.
        go.SetActive(false);
        T script = go.AddComponent<T>();
        Fill(script);
        go.SetActive(true);
        return script;
    }

    // The battle HUD as its prefab would be, begun as a battle begins it.
    static void Hud()
    {
        GameObject hud = new GameObject("HUD");
        // The HUD root stays inactive until all its parts are in place; HUDManager.Begin is called
        // only after it is activated.
        hud.SetActive(false);
        hud.AddComponent<UIRoot>();
        InGameHUD parts = hud.AddComponent<InGameHUD>();
        Fill(parts);
        Fill(parts.mComboManage);
        parts.BuffIcon.AddComponent<UILabel>();
        parts.MoveStick.AddComponent<MoveStick>();
        parts.BombIcon.transform.parent = hud.transform;
        parts.PlayerSkillButton.AddComponent<UIButtonSkill>().Icon = parts.PlayerSkillButton.AddComponent<UISprite>();
        // Two assistant slots are built, each with a portrait, a skill button and a skill sprite.
        parts.AssistantPortrait = new GameObject[] { new GameObject("a1"), new GameObject("a2") };
        parts.AssistantSkillButton = new GameObject[] { new GameObject("s1"), new GameObject("s2") };
        parts.AssistantSkillSprite = new UISprite[2];
        for (int i = 0; i < 2; i++)
        {
            parts.AssistantSkillButton[i].AddComponent<UIButtonSkill>();
            parts.AssistantSkillSprite[i] = parts.AssistantSkillButton[i].AddComponent<UISprite>();
        }
        // The player portrait and both assistant portraits each get a danger marker with a
        // TweenScale and an Icon child sprite.
        foreach (GameObject portrait in new GameObject[] { parts.PlayerPortrait, parts.AssistantPortrait[0], parts.AssistantPortrait[1] })
        {
            portrait.AddComponent<UIDangerous>().tweenScale = portrait.AddComponent<TweenScale>();
            GameObject icon = new GameObject("Icon");
            icon.AddComponent<UISprite>();
            icon.transform.parent = portrait.transform;
        }
        parts.PlayerDeadPopup.FailSprite = new GameObject("fail");
        hud.SetActive(true);
        HUDManager.GetInstance().Begin();
    }

    // The local player put on the spawn point as PlayerSpawnScript does; the scene holds a camera.
    static LocalPlayer Spawned(GameWorld world)
    {
        // The camera is created before the player's Init.
        new GameObject("camera").AddComponent<Camera>();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetObject(PlayerBody("player"));
        player.Init();
        return player;
    }

    [Fact]
    public void MeleeComboStepsOnAPressInItsWindowAndHitsFillTheMeterThatCastsTheChainSkill()
    {
        GameWorld world = NewWorld();
        // All four fight types share the same windows. A press is kept between 0.2 and 0.6 of a
        // hit, and the hit can step on between 0.5 and 1.
        world.PlayerFightConfig.FightSettings = new FightElement[4];
        for (int i = 0; i < 4; i++)
        {
            world.PlayerFightConfig.FightSettings[i] = new FightElement { m_FightType = (EFightType)i, m_InputCheckRange = new Vector2(0.2f, 0.6f), m_CancelCheckRange = new Vector2(0.5f, 1f) };
        }
        Hud();
        world.FirstTimeGameLoad();
        world.Begin();
        world.InitLocalPlayer();
        LocalPlayer player = Spawned(world);
        InputInfo input = player.InputController.inputInfo;
        // fire is cleared after each Update, so every press lasts exactly one frame.
        System.Action frame = delegate { player.Update(); input.fire = false; };

        // A press at 0.3 of the first hit is kept and steps on at 0.5; one at 0.8 of the second is late.

        input.fire = true;
        Run(0.3f, frame);
        Assert.Same(Player.MELEE_ATTACK_STATE, player.CurrentState);
        input.fire = true;
        Run(0.35f, frame);
        Assert.Same(Player.MELEE_ATTACK_STATE_02, player.CurrentState);
        // The second hit is let run to 0.65 s before the press, which lands past its 0.6 input
        // window.
        Run(0.65f, frame);
        input.fire = true;
        Run(0.2f, frame);
        Assert.Same(Player.PLAYER_IDLE, player.CurrentState);

        // Three hits fill the meter; with it full a press casts the chain skill and spends the meter.
        Soldier soldier = Spawn<Soldier>(ECreatureType.SOLDIER_ENEMY, new Vector3(50, 0, 0));
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.skillType = ESkillType.PlayerNormalAttack;
        for (int i = 0; i < 3; i++)
        {
            Assert.False(ComboManager.sGetInstance().isFull);
            ComboManager.sGetInstance().IncreaseValue(soldier, player, dp);
        }
        input.fire = true;
        player.Update();
        Assert.Same(Player.PLAYER_INFECT_WITHOUT_CAPTURE, player.CurrentState);
        Assert.False(ComboManager.sGetInstance().isFull);
    }

    [Fact]
    public void TheSkillTreeTakesEffectWhenTheTeamIsSetUp()
    {
        GameWorld world = NewWorld();
        // A base player HP of 100 and a level-1 force energy increase of 0.5 are set before the
        // world loads, so the skill tree is applied to them.
        world.PlayerFightConfig.HP = 100;
        world.PlayerFightConfig.PlayerSkillSettings.m_PlayerPassiveSkillSetting.m_ForceSkillSetting.m_EnergyIncreaseLevel1 = 0.5f;
        CreatureParameter.GetInstance().ChainValueScale = 2f;
        Hud();
        Resources.RegisterPrefab("Assistant/SoldierZombie", typeof(Animator), typeof(CharacterController));
        world.FirstTimeGameLoad();
        foreach (SkillTree.ECharacterSkillType skill in new[] { SkillTree.ECharacterSkillType.Skill_Force, SkillTree.ECharacterSkillType.Skill_Carrion, SkillTree.ECharacterSkillType.Skill_Command })
        {
            // One point each goes to Force, Carrion and Command in the saved player's skill
            // points.
            world.GetSerializedPlayer().mSkillPoints[(int)skill] = 1;
        }
        SerializedAssistant mine = world.GetAssistantFightingList()[0] = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
        // The team skill is cleared on the fighting assistant in slot 0, so only the skill tree
        // changes its stats.
        mine.mColorTeamSkill = (int)ESkillType.TeamSkillNone;
        world.InitLocalPlayer();
        world.Begin();
        ChainManager.GetInstance().Restart();

        LocalPlayer player = Spawned(world);
        world.SetupAllCharacters();
        // The test expects the player at 110 and its assistant, second in the player list, at 105.
        Assert.Equal(110, player.MaxHp);
        Assert.Equal(105, world.GetPlayerList()[1].MaxHp);
        // A remote player whose uploaded record holds Carrion and Command points, put on its body
        // with its assistant as its battle starts.
        PlayerInfo info = new PlayerInfo { serializedPlayer = new RemoteSerializedPlayer() };
        info.serializedPlayer.mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Carrion] = 1;
        info.serializedPlayer.mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Command] = 1;
        for (int i = 0; i < info.assistants.Length; i++)
        {
            info.assistants[i] = new RemoteSerializedAssistant();
        }
        info.assistants[0].mType = (byte)ECreatureType.SOLDIER_ZOMBIE;
        // The remote assistant's color team skill is 200 as uploaded; the test expects the same
        // 110 and 105 as for the local team.
        info.assistants[0].mColorTeamSkill = 200;
        RemotePlayer remote = new RemotePlayer();
        remote.InitWithRemoteData(info);
        remote.SetObject(PlayerBody("remote"));
        remote.Init();
        remote.CreateRemoteFightingAssistant();
        Assert.Equal(110, remote.MaxHp);
        Assert.Equal(105, remote.GetAllUnits()[1].MaxHp);
        // After one increase the test expects a chain time of 3 with ChainValueScale 2.
        ChainManager.GetInstance().IncreaseValue();
        Assert.Equal(3f, ChainManager.GetInstance().ChainTime);
    }

    [Fact]
    public void ContinueAfterDeathIsPaidInMithrilAndRefusedWithoutEnough()
    {
        GameWorld world = NewWorld();
        // A continue costs 10 the first time and 5 more each time after: 10, then 15.
        CreatureParameter.GetInstance().MoneySet.continueCost = new ContinueCost { firstTime = 10, eachTimeUp = 5, limit = 100 };
        world.PlayerFightConfig.HP = 100;
        Hud();
        world.FirstTimeGameLoad();
        world.InitLocalPlayer();
        LocalPlayer player = Spawned(world);
        // Mithril is set to exactly 12 whatever the save held.
        world.WorldEconomic.AddMithril(12 - world.WorldEconomic.TotalMithril);
        GameObject continueButton = new GameObject("continue");
        continueButton.AddComponent<HUDButton>().HUDButtonType = HUDButtonType.CONTINUE;
        System.Action die = delegate
        {
            player.Hp = 0;
            player.StartDead();
            // Dying runs at most two seconds of frames and stops as soon as the game pauses for
            // the continue prompt.
            for (float end = Time.time + 2; !GameLogic.isPause && Time.time < end; )
            {
                Engine.Step();
                player.Update();
            }
        };

        die();
        Assert.True(GameLogic.isPause);
        continueButton.SendMessage("OnClick");
        Assert.False(GameLogic.isPause);
        // Trace: 12 - 10 leaves 2, and the player comes back at full hp of 100.
        Assert.Equal(2, world.WorldEconomic.TotalMithril);
        Assert.Equal(100, player.Hp);

        die();
        // The second continue would cost 15, more than the 2 left. The click is refused, the game
        // stays paused and the mithril is unchanged.
        continueButton.SendMessage("OnClick");
        Assert.True(GameLogic.isPause);
        Assert.Equal(2, world.WorldEconomic.TotalMithril);
    }

    [Fact]
    public void AFirstStartHasTheBaseMoneyAndSellingAnAssistantOnTheEquipmentPagePaysItsDismissMoney()
    {
        GameWorld world = NewWorld();
        CreatureParameter param = CreatureParameter.GetInstance();
        param.MoneySet.baseCoinNum = 300;
        param.MoneySet.baseSlotsNum = 6;
        // A single money row is used, and its dismissal value is 40.
        param.m_CreatureMoneyList = new CreatureMoney[] { new CreatureMoney() };
        param.m_CreatureMoneyList[0].m_Rows[(int)CreatureMoney.EColumn.Money_dismission] = 40;
        // A new temporary directory each run means the launcher finds no saved game and takes the
        // first-start path.
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BattleTests", Guid.NewGuid().ToString("N"));
        FirstScene.StartLauncher();
        Assert.Equal(300, world.WorldEconomic.TotalCoin);
        // The first start fills every fighting slot, up to MAX_ASSISTANT_NUM, with empty
        // assistants.
        Assert.Equal(Global.MAX_ASSISTANT_NUM, world.GetAssistantFightingList().Count);
        Assert.False(world.GetAssistantFighting(0).IsValid());

        // The equipment page with the assistant chosen: its sell button asks, and yes sells.
        SerializedAssistant assistant = world.CreateSerializedAssistant(ECreatureType.ARCHER_ZOMBIE);
        world.AddAssistantRepo(assistant);
        // The warning box is built and set on the message box before the page asks, so the
        // question appears in it.
        PopWarningManage warning = UIMessageBox.GetInstance().PopWarningManage = Built<PopWarningManage>("PopWarning");
        UIUpgrade upgrade = Built<UIUpgrade>("Upgrade");
        EquipmentListManage page = Built<EquipmentListManage>("Equipment");
        // The rows are the list's only children; its other parts sit beside it.
        while (page.transform.childCount > 0)
        {
            page.transform.GetChild(0).parent = null;
        }
        page.mUIUpgrade = upgrade;
        page.Item = Built<EquipmentGoodsItem>("Item").gameObject;
        RoleItemManage role = Built<RoleItemManage>("Role");
        role.mRole = assistant;
        // The chosen role is set as the highlighted role item, and SelectedIsWeapon is false, so
        // the page sells an assistant, not a weapon.
        RoleBase.HighlightRoleItemManage = role;
        page.SelectedIsWeapon = false;
        page.DisassembleMessage();
        // Answering yes removes the assistant from the repository and pays its dismissal money:
        // 300 + 40 = 340.
        warning.YESButton.SendMessage("OnClick");
        Assert.Equal(0, world.GetAssistantRepoCount());
        Assert.Equal(340, world.WorldEconomic.TotalCoin);
    }
}
