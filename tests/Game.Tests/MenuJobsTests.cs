/*
 * Drives menu and in-level UI flows end to end by building their scenes from GameObjects and
 * components in code, then pressing buttons through SendMessage and stepping the engine.
 * NewProfile makes a first-time profile with configuration components, registered prefabs, audio,
 * game logic and message boxes. Level builds a story level with its HUD, camera, events and player
 * prefab on top of that, and MultiScenes builds the menu's page switch. Each test then sends
 * clicks or messages, runs Engine.Step a bounded number of times, and checks state, labels, coins
 * and ore; some also check what a reload from the save returns.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class MenuJobsTests
{
    // The first-time profile of a start, with its save in a temporary folder, and the message
    // boxes that the start puts in the scene.
    static GameWorld NewProfile()
    {
        // The menu scene's name is loaded first, and each profile gets its own GUID-named save
        // folder, so no earlier save is found.
        Application.LoadLevel("MultiScenes");
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MenuJobsTests", Guid.NewGuid().ToString("N"));
        GameObject config = Kept(GameWorld.CONFIG_OBJECT);
        CreatureParameter param = config.AddComponent<CreatureParameter>();
        // One parameter row for every creature type up to SURVIVAL_ARCHMAGE; every parameter is
        // zero except HP, which is 100 for all of them.
        param.mCreatureParams = new CreatureParam[(int)ECreatureType.SURVIVAL_ARCHMAGE + 1];
        for (int i = 0; i < param.mCreatureParams.Length; i++)
        {
            param.mCreatureParams[i] = new CreatureParam { mParams = new float[(int)EParamName.PARAM_NUM] };
            param.mCreatureParams[i].mParams[(int)EParamName.HP] = 100;
        }
        param.m_ImprovementList = new LoyaltyImprovement[(int)LoyaltyImprovement.ERow.Improve_Num];
        for (int i = 0; i < param.m_ImprovementList.Length; i++)
            param.m_ImprovementList[i] = new LoyaltyImprovement();
        // Row i of the experience table holds i * 100 in column 1 (row 2 holds 200). The settle
        // test expects 250 experience to move the shown level from 1 to 3 against this table.
        param.m_Experiences = new Experience[CreatureParameter.MAX_LEVEL];
        for (int i = 0; i < param.m_Experiences.Length; i++)
        {
            param.m_Experiences[i] = new Experience();
            param.m_Experiences[i].m_ExperienceColumn[1] = i * 100;
        }
        config.AddComponent<FightConfig>();
        config.AddComponent<OnlineParameters>();
        // A single enemy types set covers levels 1 to 25.
        config.AddComponent<LevelIfoSetting>().EnemyTypesSet = new EnemyTypesSet[] { new EnemyTypesSet { MinLevel = 1, MaxLevel = 25 } };
        Resources.RegisterPrefab("UI/AchievementPopup", typeof(UIAchievementPopup));
        Resources.RegisterPrefab("IAP/IAP", typeof(ZombieIAP));
        Kept("GameAudio").AddComponent<AudioManager>();
        SaveManager.sInit();
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        // The profile is built as a first load and only then is the local player initialized from
        // it.
        GameWorld.GetInstance().FirstTimeGameLoad();
        GameWorld.GetInstance().InitLocalPlayer();
        // The popup is taken from the prefab registered above, and its label gets a UIFont
        // component.
        UIAchievementPopup popup = Fill(((GameObject)Resources.Load("UI/AchievementPopup")).GetComponent<UIAchievementPopup>());
        popup.AchievementLabel.font = popup.AchievementLabel.gameObject.AddComponent<UIFont>();
        HUDManager.GetInstance().Init();
        GameScene.GetInstance().Init();
        Kept("GameLogic").AddComponent<GameLogic>();
        GameObject box = Kept("AndroidMessageBox");
        box.AddComponent<UILabel>();
        box.AddComponent<UIMsg>();
        box.AddComponent<UIMsgBox>();
        GameObject messageBox = Kept("MessageBox");
        // The message box stays inactive while its warning part is assigned, reparented and
        // filled, and is activated only at the end, so its components start with their parts
        // already in place.
        messageBox.SetActive(false);
        UIMessageBox manage = messageBox.AddComponent<UIMessageBox>();
        manage.PopWarningManage = Hidden("PopWarning").AddComponent<PopWarningManage>();
        manage.PopWarningManage.transform.parent = messageBox.transform;
        Fill(manage.PopWarningManage).gameObject.SetActive(true);
        Fill(manage);
        messageBox.SetActive(true);
        return GameWorld.GetInstance();
    }

    /// <summary>
    /// Creates a named GameObject as a child of the given component's object and returns the
    /// component of type T added to it.
    /// </summary>
    static T Under<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Delivers OnClick to the button's components through SendMessage.
    /// </summary>
    static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
    }


    // A story level as its scene holds it (scene-parts.md), begun by its spawn point: the game
    // logic, the battle HUD, the camera, the level's settings and events (an empty first wave
    // that leads to END when win is set).
    static GameWorld Level(bool win)
    {
        // A GameLauncher object is added before the level name is loaded.
        GameWorld world = NewProfile();
        Kept("GameLauncher");
        Application.LoadLevel("Level1-2");
        GameObject hud = Hidden("HUD");
        hud.AddComponent<UIRoot>();
        InGameHUD parts = hud.AddComponent<InGameHUD>();
        // The win popup and its result panel are created hidden and filled before the HUD is
        // filled.
        parts.PlayerWinPopup = Fill(Hidden("WinPopup").AddComponent<PopupWin>());
        parts.PlayerWinPopup.resultManage = Hidden("Result");
        Fill(parts.PlayerWinPopup.resultManage.AddComponent<ResultManage>());
        Fill(parts);
        Fill(parts.mComboManage);
        parts.BuffIcon.AddComponent<UILabel>();
        parts.MoveStick.AddComponent<MoveStick>();
        // The bomb icon sits under a parent of its own, which the player hides.
        parts.BombIcon.transform.parent = new GameObject("Bomb").transform;
        parts.BombIcon.transform.parent.parent = hud.transform;
        Fill(parts.PlayerSkillButton.AddComponent<UIButtonSkill>());
        // Two assistant portraits are made here. Each of the three portraits gets a UIDangerous
        // whose tweenScale is its own TweenScale.
        parts.AssistantPortrait = new GameObject[] { new GameObject("a1"), new GameObject("a2") };
        foreach (GameObject portrait in new GameObject[] { parts.PlayerPortrait, parts.AssistantPortrait[0], parts.AssistantPortrait[1] })
            portrait.AddComponent<UIDangerous>().tweenScale = portrait.AddComponent<TweenScale>();
        // The restart popup is filled and then hidden.
        Fill(parts.RestartPopup).gameObject.SetActive(false);
        Fill(parts.PlayerDeadPopup);
        hud.SetActive(true);
        // A camera tagged MainCamera at (0, 20, -20), turned to face the origin.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CharacterController>();
        camera.transform.position = new Vector3(0, 20, -20);
        camera.transform.LookAt(Vector3.zero);
        new GameObject("LevelSetting").AddComponent<LevelSetting>();
        GameObject events = new GameObject("EventParams");
        events.tag = "EventParams";
        EventParameter parameter = events.AddComponent<EventParameter>();
        parameter.m_BlockParams = new System.Collections.Generic.List<BlockParam>();
        parameter.m_WaveParams = new System.Collections.Generic.List<WaveParam>();
        // With win set, there is one wave, "wave1", with no enemy entries and END as its only
        // target. Without it, the wave list stays empty.
        if (win)
        {
            parameter.m_WaveParams.Add(new WaveParam { ID = "wave1", MoveTo = new System.Collections.Generic.List<string> { "END" },
                m_WaveParam = new System.Collections.Generic.List<WaveInfoParam>(), m_OnTrigger = new EnemySpawnTrigger(), m_OffTrigger = new EnemySpawnTrigger() });
        }
        // The player prefab carries an Animator and a CharacterController. Its children are a head
        // name, a shadow and a claw, which has a sphere collider on the PLAYER_WEAPON layer.
        Resources.RegisterPrefab("Character/Player_new", typeof(Animator), typeof(CharacterController));
        Transform player = ((GameObject)Resources.Load("Character/Player_new")).transform;
        new GameObject("HeadName").transform.parent = player;
        new GameObject("chr_shadow_1.2").transform.parent = player;
        GameObject claw = new GameObject("claw");
        claw.AddComponent<SphereCollider>();
        claw.layer = PhysicsLayer.PLAYER_WEAPON;
        claw.transform.parent = player;
        new GameObject("PlayerSpawn").AddComponent<PlayerSpawnScript>();
        // A single step lets the objects added above run before the level is returned.
        Engine.Step();
        return world;
    }

    [Fact]
    public void PauseMenuContinuesRestartsAndQuitsToTheLevels()
    {
        Level(false);
        InGameHUD hud = InGameHUD.GetInstance();
        // The HUD's pause button gets a skill button of PAUSE type.
        hud.PauseButton.AddComponent<UIButtonSkill>().ButtonType = ESkillButtonType.PAUSE;
        UIPauseMenu menu = Fill(Hidden("PauseMenu").AddComponent<UIPauseMenu>());
        PopWarningManage warning = UIMessageBox.GetInstance().PopWarningManage;

        // Pausing sets the time scale to 0. The test shows the menu itself.
        Click(hud.PauseButton);
        menu.gameObject.SetActive(true);
        Assert.Equal(0f, Time.timeScale);
        Click(menu.continueButton);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.gameObject.activeSelf);

        menu.gameObject.SetActive(true);
        // A confirmed restart leaves the game paused; within 60 steps it is running again.
        Click(menu.restartButton);
        Click(warning.YESButton);
        Assert.True(GameLogic.isPause);
        for (int i = 0; i < 60; i++)
            Engine.Step();
        Assert.False(GameLogic.isPause);

        menu.gameObject.SetActive(true);
        // A confirmed quit sets the next page to single-player mode, and one step later the loaded
        // level is Loading.
        Click(menu.quitButton);
        Click(warning.YESButton);
        Assert.Equal(PageMessage.PageMulti_SinglePlayerMode, GameStateController.sGetInstance().NextSwitchPage);
        Engine.Step();
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void WonLevelIsSavedAndTheSettlePageShowsThePlayersGains()
    {
        Level(true);
        // Gains of the level: 250 experience.
        LocalPlayer.GetInstance().Experience = 250;
        PopupWin win = InGameHUD.GetInstance().PlayerWinPopup;
        // The loop steps until the win sprite shows, at most 100 times. The result panel is still
        // hidden at that point.
        for (int i = 0; i < 100 && !win.WinSprite.activeSelf; i++)
            Engine.Step();
        Assert.True(win.WinSprite.activeSelf);
        Assert.False(win.resultManage.activeSelf);
        // Up to 200 more steps are run for the result panel, and by then the game is paused.
        for (int i = 0; i < 200 && !win.resultManage.activeSelf; i++)
            Engine.Step();
        Assert.True(GameLogic.isPause);
        // The next level is open, and saved so.
        Assert.True(GameLevel.GetInstance().LevelSet[2]);
        // The flag is cleared in memory only, so the reload must bring it back from the save.
        GameLevel.GetInstance().LevelSet[2] = false;
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.True(GameLevel.GetInstance().LevelSet[2]);

        // Continue leaves for the Loading level after one step.
        Click(win.resultManage.GetComponent<ResultManage>().ContinueButton);
        Engine.Step();
        Assert.Equal("Loading", Application.loadedLevelName);
        // Returning to the menu scene with a page switch whose settle page shows the player's
        // role.
        Application.LoadLevel("MultiScenes");
        PageSwitch pages = MultiScenes();
        SettlementRole role = Fill(pages.SettlePage.gameObject.AddComponent<SettlementRole>());
        role.Level.gameObject.AddComponent<TweenScale>();
        pages.gameObject.SetActive(true);
        // After two steps the settle page is showing, still at level 1. The next 200 steps let the
        // shown level rise to 3 and show the level-up indicator.
        Engine.Step();
        Engine.Step();
        Assert.True(pages.SettlePage.gameObject.activeSelf);
        Assert.Equal("1", role.Level.text);
        for (int i = 0; i < 200; i++)
            Engine.Step();
        Assert.Equal("3", role.Level.text);
        Assert.True(role.LevelAddIndicate.activeSelf);
    }

    [Fact]
    public void KillsReachingAnAchievementsGoalPayItsMoneyOnceShowItsPopupAndAreSaved()
    {
        GameWorld world = Level(true);
        // The language that the launcher sets.
        LocalizationManager.GetInstance().currentLanguage = SystemLanguage.Chinese;
        // Earlier battles left 99 kills; the first kill achievement asks for 100.
        Achievement.AchievermentScoreDic[EAchievermentType.FIRST_BLOOD] = 99;
        int coins = world.WorldEconomic.TotalCoin;
        // The 1000 damage is far above the HP of 100 that NewProfile gives every creature type.
        DamageProperty dp = DamageProperty.ShareProperty();
        dp.damage = 1000;
        // The HUD's floating text template, one prefab for every kind of text.
        Resources.RegisterPrefab("UI/ScreenText", typeof(UILabel), typeof(UIScreenText));
        InGameHUD.GetInstance().ScreenText = new GameObject[(int)HUDManager.EScreen2DText.WEAPON + 1];
        Array.Fill(InGameHUD.GetInstance().ScreenText, (GameObject)Resources.Load("UI/ScreenText"));

        // The player fells the hundredth soldier, then one more past the goal.
        BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(2, 0, 0)).OnHit(LocalPlayer.GetInstance(), dp);
        BattleJobsTests.Spawn(ECreatureType.SOLDIER_ENEMY, new Vector3(2, 0, 0)).OnHit(LocalPlayer.GetInstance(), dp);
        Engine.Step();

        // Two kills pass the goal of 100, yet only one payment of 200 coins is added.
        Assert.Equal(coins + 200, world.WorldEconomic.TotalCoin);
        UIAchievementPopup popup = UnityEngine.Object.FindObjectsOfType<UIAchievementPopup>()[0];
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Achievement unlocked: First Victory +200", popup.AchievementLabel.text);
        // The popup goes after its time, not to come back; the won level saves the count, kept at the goal.
        PopupWin win = InGameHUD.GetInstance().PlayerWinPopup;
        for (int i = 0; i < 300 && !win.resultManage.activeSelf; i++)
            Engine.Step();
        Assert.False(popup.gameObject.activeSelf);
        // The count is zeroed in memory, so only the reload can restore the 100.
        Achievement.AchievermentScoreDic[EAchievermentType.FIRST_BLOOD] = 0;
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal(100, Achievement.AchievermentScoreDic[EAchievermentType.FIRST_BLOOD]);
    }

    [Fact]
    public void DeadCompanionOnTheTeamPageIsReadyAfterItsWaitOrAtOnceForItsCostIfTheCoinsSuffice()
    {
        GameWorld world = NewProfile();
        // A fallen companion waits 10 minutes for each level; each minute left costs 5 coins.
        CreatureParameter.GetInstance().MoneySet.assistantReviveCost = new AssistantReviveCost { LevelAddTime = 10, TimeToMithrilRate = 5 };
        // Both companions of level 1 fell in battle, 11 and 4.5 minutes ago.
        for (int i = 0; i < 2; i++)
        {
            world.GetAssistantFightingList()[i] = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
            world.GetAssistantFightingList()[i].isReadyToFight = false;
            world.GetAssistantFightingList()[i].mReviveTimeMange.deathTime = DateTime.Now.AddMinutes(i == 0 ? -11 : -4.5);
        }
        // The team page's fighting slots, each card with its revive bar.
        GameObject page = Hidden("Team");
        InstantReviveBar[] bars = new InstantReviveBar[2];
        for (int i = 0; i < 2; i++)
        {
            TeamTitleRoleManage slot = Under<TeamTitleRoleManage>(page.transform, "Slot" + i);
            slot.mSlot = (EFightSlot)i;
            bars[i] = slot.m_ReviveBar = Under<InstantReviveBar>(slot, "ReviveBar");
            bars[i].m_RoleBase = slot;
            Fill(Fill(slot).m_ReviveBar);
        }
        page.SetActive(true);
        // One step: the first companion fell 11 minutes ago, past its 10-minute wait, so it is
        // ready. The second has 10 - 4.5 = 5.5 minutes left, shown as "05:" followed by the
        // seconds.
        Engine.Step();
        Assert.True(world.GetAssistantFighting(0).isReadyToFight);
        Assert.StartsWith("05:", bars[1].timeRemaining.text);

        // Reviving the other at once costs (5 + 1) * 5 = 30 coins: refused with 20.
        world.WorldEconomic.SetCash(20);
        PopWarningManage warning = UIMessageBox.GetInstance().PopWarningManage;
        // With 20 coins, the confirmed revive fails: the companion stays down and the coins are
        // unchanged.
        bars[1].SendMessage("TryReviveAssistant");
        Click(warning.YESButton);
        Assert.False(world.GetAssistantFighting(1).isReadyToFight);
        Assert.Equal(20, world.WorldEconomic.TotalCoin);
        // The refusal asks to buy mithril, and its OK opens the store.
        Click(warning.YESButton);
        Assert.True(ZombieIAP.IsShowing);
        // With 50 coins the revive goes through: 50 - 30 = 20 coins are left, and the bar hides.
        world.WorldEconomic.SetCash(50);
        bars[1].SendMessage("TryReviveAssistant");
        Click(warning.YESButton);
        Assert.True(world.GetAssistantFighting(1).isReadyToFight);
        Assert.False(bars[1].gameObject.activeSelf);
        // The first revive also earns its achievement's coins.
        Assert.Equal(20 + Achievement.AchievermentMoney[EAchievermentType.UNDEAD], world.WorldEconomic.TotalCoin);

        // At level 7, one that has just fallen waits 70 minutes, and every minute of it is
        // priced: (69 + 1) * 5 = 350 coins, refused with 349.
        SerializedAssistant fallen = world.GetAssistantFighting(0);
        fallen.mLevel = 7;
        fallen.isReadyToFight = false;
        fallen.mReviveTimeMange.deathTime = DateTime.Now;
        // The bar is shown again and stepped once so it takes up the new death time. 349 coins are
        // one short of the 350 asked, so the revive is refused.
        bars[0].gameObject.SetActive(true);
        Engine.Step();
        world.WorldEconomic.SetCash(349);
        bars[0].SendMessage("TryReviveAssistant");
        Click(warning.YESButton);
        Assert.False(fallen.isReadyToFight);
    }

    // The menu scene's page switch with blank pages; the test adds what its page shows.
    static PageSwitch MultiScenes()
    {
        // The page switch and its three pages start hidden; only the background child is filled.
        GameObject go = Hidden("PageSwitch");
        PageSwitch pages = go.AddComponent<PageSwitch>();
        pages.TeamPage = Hidden("Team").AddComponent<TeamSwitchManage>();
        pages.UpgradePage = Hidden("Upgrade").AddComponent<UpgradeSwitchManage>();
        pages.SettlePage = Hidden("Settle").AddComponent<SwitchMange>();
        pages.BackGround = Fill(Under<SwitchMange>(pages, "BackGround"));
        return pages;
    }

    [Fact]
    public void TutorialStepsOnOnceTheSpawnersSoldiersAreBeaten()
    {
        Level(false);
        // The soldier prefab the spawner uses is registered, and the spawner gets its spawn point
        // on its own object.
        Resources.RegisterPrefab("Enemy/Soldier", typeof(Animator), typeof(CharacterController));
        GameObject go = Hidden("TutorialSpawner");
        TutorialEnemySpawner spawner = go.AddComponent<TutorialEnemySpawner>();
        spawner.mSpawnPoint = go.AddComponent<EnemySpawnPoint>();
        go.SetActive(true);

        // After spawning one soldier and 30 steps, the scene holds exactly one enemy more.
        int before = GameScene.GetInstance().GetEnemies().Count;
        spawner.SpawnASoldier(1);
        for (int i = 0; i < 30; i++)
            Engine.Step();
        Assert.Equal(before + 1, GameScene.GetInstance().GetEnemies().Count);
        // All enemies are deactivated. 20 steps later the tutorial is at choosing a level, and
        // after 20 more it is at clicking start.
        foreach (Enemy enemy in GameScene.GetInstance().GetEnemies().Values)
            enemy.Deactivate();
        for (int i = 0; i < 20; i++)
            Engine.Step();
        Assert.Equal(ETutorialIndex_v37.EChooseLevel, TutorialManager.GetInstance().GetCurrentIndex());
        for (int i = 0; i < 20; i++)
            Engine.Step();
        Assert.Equal(ETutorialIndex_v37.EClickStartButton, TutorialManager.GetInstance().GetCurrentIndex());
    }

    [Fact]
    public void EquipmentPageEquipsAWeaponUpgradesItsStarsForOreAndSellsOne()
    {
        GameWorld world = NewProfile();
        // Both sword types share one star table: raising from the first entry costs 10 ore and
        // selling gives 7 ore.
        EqStarsProperty stars = new EqStarsProperty();
        stars.cost[0] = 10;
        stars.sell[0] = 7;
        CreatureParameter.GetInstance().EquipmentSet = new EqProperty[] {
            new EqProperty(EqType.SWORD_LV1) { starsModify = stars, eqStructList = new EqClass[0] },
            new EqProperty(EqType.SWORD_LV2) { starsModify = stars, eqStructList = new EqClass[0] } };
        SerializedAssistant companion = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
        world.GetAssistantFightingList()[0] = companion;
        // The depot's sword already has 4 stars, so it is one below the top of five. The profile
        // has 25 ore.
        EquipSaveData sword = new EquipSaveData(EqType.SWORD_LV2, 1) { stars = 4 };
        GoodBuy.DepotEquipList.Add(sword);
        world.WorldEconomic.SetOre(25);

        PageSwitch pages = MultiScenes();
        UpgradeSwitchManage page = Fill(pages.UpgradePage);
        pages.AssistantQueue = Under<AssistantQueueSwitchManage>(pages, "Queue");
        pages.AssistantQueue.gameObject.SetActive(false);
        pages.TeamCompare = Fill(Under<TeamCompare>(pages, "Compare"));
        pages.TeamCompare.SellButton.AddComponent<UILabel>();
        pages.BuffButton = new GameObject("Buff");
        PageSwitch.ShareObjects share = pages.TeamUpgradeShare;
        share.AssistantQueueItem = new GameObject("QueueItem");
        share.AssistantShow = new GameObject("Show");
        share.SlotLabel = new GameObject("Slots");
        share.mGridManage = Fill(Under<GridManage>(pages.AssistantQueue, "Grid"));
        share.mGridManage.ItemPrefab = Hidden("Card");
        Fill(share.mGridManage.ItemPrefab.AddComponent<RoleItemManage>());
        UIUpgrade upgrade = Fill(Under<UIUpgrade>(page, "UIUpgrade"));
        // Both checkboxes are unchecked.
        upgrade.DecorateCheckBox.isChecked = upgrade.HatCheckBox.isChecked = false;
        upgrade.weaponSlot.mEqSlotType = EqSlotType.EqSlotWeapon;
        // The weapon slot gets a BoxCollider so the drop below can report a raycast hit on it.
        upgrade.weaponSlot.gameObject.AddComponent<BoxCollider>();
        EquipmentListManage list = upgrade.itemContainer.AddComponent<EquipmentListManage>();
        // The rows are the list's only children; its other parts sit beside it.
        list.mUIGrid = list.gameObject.AddComponent<UIGrid>();
        list.mUIPanel = Under<UIPanel>(upgrade, "Panel");
        list.mSlotEquipment = Fill(Under<SlotEquipment>(upgrade, "Detail"), 2);
        EquipPropertyShow detail = list.mSlotEquipment.mEquipPropertyShow;
        detail.SellButton.AddComponent<UILabel>();
        detail.Stars = new GameObject[EqStarsProperty.STARS_MAX];
        for (int i = 0; i < detail.Stars.Length; i++)
            detail.Stars[i] = new GameObject("Star" + i);
        list.SellBuuton = Under<Transform>(upgrade, "Sell").gameObject;
        list.UpgradeButton = Under<Transform>(upgrade, "Upgrade").gameObject;
        list.mUIUpgrade = upgrade;
        upgrade.weaponSlot.SlotEquipment = list.mSlotEquipment;
        list.Item = Hidden("Row");
        ZombieDragDropItem row = Fill(list.Item.AddComponent<ZombieDragDropItem>());
        row.GoodsItemManage = list.Item.AddComponent<EquipmentGoodsItem>();
        row.GoodsItemManage.SlotEquipment = list.mSlotEquipment;
        Fill(row.GoodsItemManage);
        // The row has no draggable panel.
        row.draggablePanel = null;
        Fill(Under<EquipmentCursor>(pages, "Cursor"));
        pages.gameObject.SetActive(true);
        Engine.Step();

        // The page opens on the depot's weapons with the first companion of the team chosen.
        pages.HandleMessage(PageMessage.PageEquip, null);
        Assert.Same(companion, RoleBase.HighlightRoleItemManage.mRole);
        GameObject item = upgrade.itemContainer.transform.GetChild(0).gameObject;
        // The sword is dragged from the list onto the companion's weapon slot.
        UICamera.Notify(item, "OnPress", true);
        Input.mousePosition = new Vector3(40, 0, 0);
        UICamera.Notify(item, "OnDrag", new Vector2(40, 0));
        UICamera.lastHit = new RaycastHit(upgrade.weaponSlot.collider, upgrade.weaponSlot.transform.position);
        UICamera.Notify(item, "OnPress", false);
        Assert.Same(sword, companion.mEquipments.mWeapon);

        // Its star is raised for 10 ore, up to five stars.
        upgrade.weaponSlot.OnClick();
        // Two upgrades are sent. The sword ends at 5 stars and ore falls by only one charge, 25 -
        // 10 = 15.
        page.gameObject.SendMessage("Upgrade");
        page.gameObject.SendMessage("Upgrade");
        Assert.Equal(5, sword.stars);
        Assert.Equal(15, world.WorldEconomic.TotalOre);

        // The companion's former sword, back in the list, is sold for 7 ore.
        UICamera.Notify(item, "OnPress", true);
        UICamera.Notify(item, "OnPress", false);
        list.gameObject.SendMessage("DisassembleMessage");
        Click(UIMessageBox.GetInstance().PopWarningManage.YESButton);
        Assert.Equal(22, world.WorldEconomic.TotalOre);
        Assert.Empty(GoodBuy.DepotEquipList);
    }

    [Fact]
    public void OptionButtonsSetSoundAndAimAndTheIdLabelShowsTheDeviceId()
    {
        NewProfile();
        // The device id that the id label is expected to show after its prefix.
        GameApp.GetInstance().UUID = "device-7";
        GameObject page = Hidden("Options");
        StartMenuManage menu = page.AddComponent<StartMenuManage>();
        menu.OptionManage = Fill(page.AddComponent<OptionManage>());
        Fill(menu).AchievermentGrid.AddComponent<UIGrid>();
        Fill(menu.ItemPrefab.AddComponent<AchievermentItemManage>());
        page.SetActive(true);
        UILabel id = new GameObject("ID").AddComponent<UILabel>();
        id.gameObject.AddComponent<UIUUID>();
        GameObject mute = new GameObject("Mute");
        // Clicking the sender marked SoundOn is what the asserts below expect to turn sound off.
        mute.AddComponent<StartMenuSender>().Message = StartButtonType.SoundOn;
        GameObject aimOff = new GameObject("AimOff");
        aimOff.AddComponent<StartMenuSender>().Message = StartButtonType.CombomOff;
        Engine.Step();

        // Both clicks change the global state, mute the audio and highlight the matching option.
        Click(mute);
        Click(aimOff);

        GlobalState state = GameApp.GetInstance().GetGlobalState();
        Assert.False(state.bPlaySound);
        Assert.True(AudioManager.GetInstance().IsSoundMute);
        Assert.True(menu.OptionManage.SoundOff.HighLight.activeSelf);
        Assert.False(state.bAimAssist);
        Assert.True(menu.OptionManage.CombomOff.HighLight.activeSelf);
        Assert.Equal("游戏ID: device-7", id.text);
        // Both settings are kept with the profile.
        SaveManager.GetInstance().SaveGame();
        // Both flags are set back to true in memory only, so the reload must restore false for
        // each.
        state.bPlaySound = state.bAimAssist = true;
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.False(GameApp.GetInstance().GetGlobalState().bPlaySound);
        Assert.False(GameApp.GetInstance().GetGlobalState().bAimAssist);
    }

    [Fact]
    public void MultiplayerStaysLockedAndAVipPackUnpaidWhileTheStoreRefuses()
    {
        GameWorld world = NewProfile();
        GameApp.GetInstance().GetUserState().SetRoleName("Tester");
        // The first separate level's download status is set to DATA_NORMAL, and an UnlockLevelIAP
        // is added on a GameLauncher object.
        SceneConfig.GetSceneConfig().SetDownloadStatus((int)SeparateLevel.lv1, SceneConfig.DATA_NORMAL);
        new GameObject("GameLauncher").AddComponent<UnlockLevelIAP>();
        GameObject online = new GameObject("Online");
        online.AddComponent<NetworkSwitch>();
        int mithril = world.WorldEconomic.TotalMithril;

        // Clicking online shows the unlock-multiplayer title text. Nothing is unlocked and no
        // network manager is created.
        Click(online);
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_UNLOCK_MP_TITLE"), UIMsgBox.instance.m_Msg.m_Information.text);
        Assert.False(GameApp.GetInstance().GetGlobalState().UnlockLevel);
        Assert.Null(GameApp.GetInstance().GetNetworkManager());

        UIVipPack pack = Fill(new GameObject("VipPack").AddComponent<UIVipPack>());
        Engine.Step();
        // After clicking the gold package and stepping once, the message box holds event id 29 and
        // the mithril is unchanged.
        Click(pack.m_goldpackage);
        Engine.Step();
        Assert.Equal(29, UIMsgBox.instance.m_Msg.EventId);
        Assert.Equal(mithril, world.WorldEconomic.TotalMithril);
    }

    [Fact]
    public void SkillPointGoesToTheChosenSkillAndIntoTheSavedPlayer()
    {
        GameWorld world = NewProfile();
        // The saved player gets two points, and the local player is initialized again after the
        // change.
        world.GetSerializedPlayer().mTotalPointNum = 2;
        world.InitLocalPlayer();
        PageSwitch pages = MultiScenes();
        pages.SkillPage = Fill(Under<SkillSwitchManage>(pages, "Skill"));
        SkillPopup popup = Fill(Hidden("Popup").AddComponent<SkillPopup>());
        Fill(popup.upgradeButton.AddComponent<ButtonHighLight>());
        UISkillButtonScript command = SkillButton(pages.SkillPage.skillTreeManage, SkillTree.ECharacterSkillType.Skill_Command, popup);
        UISkillButtonScript spray = SkillButton(pages.SkillPage.skillTreeManage, SkillTree.ECharacterSkillType.Skill_Spray, popup);
        UILabel total = new GameObject("Total").AddComponent<UILabel>();
        total.gameObject.AddComponent<UITotalSkillPoint>();
        pages.gameObject.SetActive(true);
        pages.HandleMessage(PageMessage.PageSkill, null);
        // The spray skill starts behind its lock mask.
        Assert.True(spray.LockMask.activeSelf);

        // Choosing the command skill and upgrading spends one of the two points: the first star of
        // that skill shows, the total label reads 1, and the saved player records level 1 with one
        // point left.
        Click(command.gameObject);
        Click(popup.upgradeButton);

        Assert.True(command.LevelInfo.skillLevelStar[0].activeSelf);
        Assert.Equal("Total Point: 1", total.text);
        Assert.Equal(1, world.GetSerializedPlayer().mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Command]);
        Assert.Equal(1, world.GetSerializedPlayer().mTotalPointNum);
    }

    /// <summary>
    /// Makes a skill button as a child named after its skill type, tied to the shared popup, with
    /// three star objects for its levels.
    /// </summary>
    static UISkillButtonScript SkillButton(SkillTreeManage tree, SkillTree.ECharacterSkillType type, SkillPopup popup)
    {
        UISkillButtonScript button = Under<UISkillButtonScript>(tree, type.ToString());
        button.m_SkillType = type;
        button.Popup = popup;
        Fill(button);
        button.LevelInfo.skillLevelStar = new GameObject[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        return button;
    }
}
