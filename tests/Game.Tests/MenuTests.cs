using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class MenuTests
{
    // A first-start profile (its save in a temporary folder) and the menu scene's page switch with
    // the pages that every page shares; a test adds the pages its job shows, then calls Open.
    static PageSwitch NewMenuScene()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MenuTests", Guid.NewGuid().ToString("N"));
        GameObject config = new GameObject(GameWorld.CONFIG_OBJECT);
        CreatureParameter creatures = config.AddComponent<CreatureParameter>();
        config.AddComponent<FightConfig>();
        config.AddComponent<OnlineParameters>();
        new GameObject("GameAudio").AddComponent<AudioManager>();
        SaveManager.sInit();
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        GameWorld.GetInstance().FirstTimeGameLoad();
        creatures.mCreatureParams = new CreatureParam[(int)ECreatureType.LICH_ZOMBIE + 1];
        creatures.m_ImprovementList = new LoyaltyImprovement[(int)LoyaltyImprovement.ERow.Improve_Num];
        for (int i = 0; i < creatures.mCreatureParams.Length; i++)
        {
            creatures.mCreatureParams[i] = new CreatureParam { mParams = new float[(int)EParamName.PARAM_NUM] };
        }
        // A fighting companion adds 5 HP to the player.
        for (int i = 0; i < creatures.m_ImprovementList.Length; i++)
        {
            creatures.m_ImprovementList[i] = new LoyaltyImprovement();
            creatures.m_ImprovementList[i].m_Improvements[(int)LoyaltyImprovement.EColumn.Hp_Improve_At_1] = 5;
        }
        PageSwitch pages = Hidden("PageSwitch").AddComponent<PageSwitch>();
        pages.TeamPage = Hidden("Team").AddComponent<TeamSwitchManage>();
        pages.UpgradePage = Hidden("Upgrade").AddComponent<UpgradeSwitchManage>();
        pages.BackGround = Hidden("BackGround").AddComponent<SwitchMange>();
        pages.AssistantQueue = Hidden("AssistantQueue").AddComponent<AssistantQueueSwitchManage>();
        pages.BuffButton = Hidden("BuffButton");
        pages.TeamCompare = Fill(Hidden("TeamCompare").AddComponent<TeamCompare>());
        pages.TeamCompare.SellButton.AddComponent<UILabel>();
        // The companion queue that the team and equipment pages share: a grid of cards made
        // from a template.
        GridManage grid = Hidden("Grid", pages.AssistantQueue).AddComponent<GridManage>();
        grid.ItemPrefab = Fill(Hidden("Card").AddComponent<RoleItemManage>(), 0).gameObject;
        grid.gameObject.SetActive(true);
        pages.TeamUpgradeShare.mGridManage = grid;
        pages.TeamUpgradeShare.AssistantShow = new GameObject("AssistantShow");
        pages.TeamUpgradeShare.AssistantQueueItem = new GameObject("AssistantQueueItem");
        pages.TeamUpgradeShare.SlotLabel = new GameObject("SlotLabel");
        return pages;
    }

    // The menu scene starts on the page that the state before it left (GameStateController).
    static void Open(PageSwitch pages, PageMessage firstPage)
    {
        GameStateController.sInit(null);
        GameStateController.sGetInstance().NextSwitchPage = firstPage;
        pages.gameObject.SetActive(true);
        pages.TeamCompare.gameObject.SetActive(true);
        // The first frame shows the page, the second starts what it holds.
        Engine.Step();
        Engine.Step();
    }

    [Fact]
    public void NewPlayerSeesTheStoryBeforeTheLevelsAndTheStoryLeadsToThem()
    {
        PageSwitch pages = NewMenuScene();
        pages.SinglePlayerPage = Hidden("Single").AddComponent<SwitchMange>();
        pages.StoryPage = Hidden("Story").AddComponent<StorySwitchManager>();
        pages.StoryPage.mLabel = pages.StoryPage.gameObject.AddComponent<UILabel>();
        StorySegment segment = new StorySegment();
        segment.mSprite = new GameObject("Picture").AddComponent<UISprite>();
        segment.mLocIds = new string[] { "STORY_1" };
        pages.StoryPage.mSegments = new StorySegment[] { segment };

        // A single-player battle quit to the menu (HUDManager.JumpToMultiScene) before any level is won.
        Open(pages, PageMessage.PageMulti_SinglePlayerMode);
        Assert.True(pages.StoryPage.gameObject.activeSelf);

        // The next button on the story's last line.
        pages.StoryPage.OnNext();
        Assert.False(pages.StoryPage.gameObject.activeSelf);
        Assert.True(pages.SinglePlayerPage.gameObject.activeSelf);
    }

    [Fact]
    public void LeavingTheOnlineLobbyShowsTheStartPageAndPlaysOffline()
    {
        PageSwitch pages = NewMenuScene();
        pages.StartPage = Hidden("Start").AddComponent<StartSwitchManage>();
        pages.MultiPlayerPage = Hidden("Multi").AddComponent<SwitchMange>();
        UITeam lobby = new GameObject("Lobby").AddComponent<UITeam>();
        // An online battle left its room (HUDManager.JumpToMultiScene).
        Open(pages, PageMessage.PageMulti_MultiPlayerMode);
        Assert.Equal(NetworkType.MultiPlayer_Internet, GameApp.GetInstance().GetGameMode().TypeOfNetwork);

        lobby.ExitLobby();

        Assert.False(pages.MultiPlayerPage.gameObject.activeSelf);
        Assert.True(pages.StartPage.gameObject.activeSelf);
        Assert.Equal(NetworkType.Single, GameApp.GetInstance().GetGameMode().TypeOfNetwork);
    }

    // The transform page with its skill icons, and the message box whose OK answers its question.
    static UIMsgButton TransformPage(PageSwitch pages)
    {
        pages.TransformPage = Fill(Hidden("Transform").AddComponent<UITransform>());
        foreach (GameObject skill in pages.TransformPage.leftRoleSkills.Concat(pages.TransformPage.rightRoleSkills))
        {
            skill.AddComponent<UISkillIcon>();
        }
        GameObject box = new GameObject("MessageBox");
        UIMsg message = Fill(box.AddComponent<UIMsg>());
        box.AddComponent<UIMsgBox>();
        UIMsgButton ok = new GameObject("OK").AddComponent<UIMsgButton>();
        ok.m_UIMsg = message;
        return ok;
    }

    [Fact]
    public void ShopReachedFromATransformWithoutPotionSellsTheTablesGoodsWhileCoinsLast()
    {
        PageSwitch pages = NewMenuScene();
        Economic economic = GameWorld.GetInstance().WorldEconomic;
        economic.SetCash(100);
        CreatureParameter goods = CreatureParameter.GetInstance();
        goods.MedicinalSet = new MedicinalProperty[] { new MedicinalProperty { type = MedicinalType.BOTTLE_HP, coin = 60 } };
        goods.EquipmentSet = new EqProperty[] { new EqProperty(EqType.BIG_SWORD_LV1), new EqProperty(EqType.BRONZE_LV1) { mithril = 7 } };
        GameWorld.GetInstance().AddAssistantRepo(GameWorld.GetInstance().CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE));
        UIMsgButton ok = TransformPage(pages);
        pages.ShopPage = Hidden("Shop").AddComponent<SwitchMange>();
        MedicinalItemManage medicine = Fill(Hidden("Medicine", pages.ShopPage).AddComponent<MedicinalItemManage>());
        AccessoriesItemManage accessory = Fill(Hidden("Accessory", pages.ShopPage).AddComponent<AccessoriesItemManage>());
        medicine.gameObject.SetActive(true);
        accessory.gameObject.SetActive(true);
        Fill(new GameObject("Detail").AddComponent<AccessMedDetailManage>());
        GameObject buy = new GameObject("Buy");
        buy.AddComponent<GoodBuy>();

        // The soldier, highlighted on the team page, is to be transformed without a potion: the
        // message's OK leads to the shop.
        Open(pages, PageMessage.PageTeam);
        pages.HandleMessage(PageMessage.PageTransform, null);
        pages.TransformPage.transformButton.SendMessage("OnClick");
        ok.SendMessage("OnClick");
        Assert.True(pages.ShopPage.gameObject.activeSelf);
        Assert.Equal("7", accessory.mPrice.text);
        Assert.Equal("icon_mithril", accessory.CurrencySymbol.spriteName);

        medicine.SendMessage("OnClick");
        buy.SendMessage("OnClick");
        // The second buy finds too few coins left.
        buy.SendMessage("OnClick");

        Assert.Equal(40, economic.TotalCoin);
        Assert.Equal(1, economic.GetMedicineNum(MedicinalType.BOTTLE_HP));
        Assert.Equal("1", medicine.mNum.text);
    }

    [Fact]
    public void TransformWithAPotionInStockTurnsTheCompanionIntoItsOtherTypeAndSpendsThePotion()
    {
        PageSwitch pages = NewMenuScene();
        Economic economic = GameWorld.GetInstance().WorldEconomic;
        economic.SetMedicineNum(MedicinalType.BOTTLE_TRANSFORM, 2);
        SerializedAssistant companion = GameWorld.GetInstance().CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
        GameWorld.GetInstance().AddAssistantRepo(companion);
        UIMsgButton ok = TransformPage(pages);

        // The soldier, highlighted on the team page, is transformed; the message's OK confirms.
        Open(pages, PageMessage.PageTeam);
        pages.HandleMessage(PageMessage.PageTransform, null);
        pages.TransformPage.transformButton.SendMessage("OnClick");
        ok.SendMessage("OnClick");
        Assert.Equal((byte)ECreatureType.ZEALOT_ZOMBIE, companion.mType);
        Assert.Equal(1, economic.GetMedicineNum(MedicinalType.BOTTLE_TRANSFORM));
        Assert.Equal("1", pages.TransformPage.medicineLeftNum.text);
        // A zealot has no other type: pressed again, the button asks nothing and spends nothing.
        ok.SendMessage("OnClick");
        pages.TransformPage.transformButton.SendMessage("OnClick");
        Assert.False(UIMsgBox.instance.IsMessageShow());
        Assert.Equal(1, economic.GetMedicineNum(MedicinalType.BOTTLE_TRANSFORM));
        // A type's first transform is saved at once.
        GameWorld.GetInstance().GetAssistantRepo().Clear();
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal((byte)ECreatureType.ZEALOT_ZOMBIE, GameWorld.GetInstance().GetAssistantRepo()[0].mType);
    }

    [Fact]
    public void JoinButtonPutsTheHighlightedStoredCompanionInAFightingSlotAndStoresTheOneItReplaces()
    {
        PageSwitch pages = NewMenuScene();
        GameWorld world = GameWorld.GetInstance();
        SerializedAssistant[] stored = new SerializedAssistant[3];
        for (int i = 0; i < stored.Length; i++)
        {
            stored[i] = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
            stored[i].mName = "Z" + i;
            world.AddAssistantRepo(stored[i]);
        }
        // The team page: the fighting slots over the companion grid, and the total label.
        GridManage grid = pages.TeamUpgradeShare.mGridManage;
        TeamTitleRoleManage[] slots = new TeamTitleRoleManage[2];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = Fill(Hidden("Slot" + i, pages.TeamPage).AddComponent<TeamTitleRoleManage>(), 0);
            slots[i].mSlot = (EFightSlot)i;
            slots[i].gameObject.SetActive(true);
        }
        GameObject total = Hidden("Total", pages.TeamPage);
        foreach (string label in new string[] { "TotalHpLabel", "TotalAtkLabel", "TotalDefenseLabel" })
        {
            Hidden(label, total.transform).AddComponent<UILabel>().gameObject.SetActive(true);
        }
        total.AddComponent<UITotalFightInfoLabel>();
        total.SetActive(true);
        GameObject join = new GameObject("Join");
        join.AddComponent<UISoldierJoinButton>();
        Open(pages, PageMessage.PageTeam);

        // The first card starts highlighted; the other two are chosen by their cards.
        join.SendMessage("OnClick");
        Array.Find(grid.GetComponentsInChildren<RoleBase>(), card => card.mRole == stored[1]).SendMessage("OnClick");
        join.SendMessage("OnClick");
        Array.Find(grid.GetComponentsInChildren<RoleBase>(), card => card.mRole == stored[2]).SendMessage("OnClick");
        join.SendMessage("OnClick");

        Assert.Same(stored[2], world.GetAssistantFighting(0));
        Assert.Same(stored[1], world.GetAssistantFighting(1));
        Assert.Equal(new SerializedAssistant[] { stored[0] }, world.GetAssistantRepo());
        Assert.Equal("Z2", slots[0].mName.text);
        Assert.Equal("Hp+10", total.transform.Find("TotalHpLabel").GetComponent<UILabel>().text);
        Assert.Single(grid.GetComponentsInChildren<RoleItemManage>());
        world.GetAssistantRepo().Clear();
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal("Z2", world.GetAssistantFighting(0).mName);
        Assert.Equal("Z0", world.GetAssistantRepo()[0].mName);
    }

    [Fact]
    public void LeavingTheSettlePageKeepsTheCompanionsMovedToStorageAndSellsTheRest()
    {
        PageSwitch pages = NewMenuScene();
        GameWorld world = GameWorld.GetInstance();
        world.WorldEconomic.SlotsLimitNum = 2;
        int coins = world.WorldEconomic.TotalCoin;
        CreatureMoney money = new CreatureMoney();
        money.m_Rows[(int)CreatureMoney.EColumn.Money_dismission] = 30;
        CreatureParameter.GetInstance().m_CreatureMoneyList = new CreatureMoney[] { money };
        // Two companions captured in the battle.
        world.InitLocalPlayer();
        foreach (ECreatureType type in new ECreatureType[] { ECreatureType.ARCHER_ZOMBIE, ECreatureType.SLAYER_ZOMBIE })
        {
            LocalPlayer.GetInstance().GetZombieSummonStoneList().Add(new ZombieSummonStone { mZombiesType = type });
        }
        pages.SinglePlayerPage = Hidden("Single").AddComponent<SwitchMange>();
        pages.SettlePage = Hidden("Settle").AddComponent<SwitchMange>();
        HarvestAssistantManage settle = Fill(Hidden("Harvest", pages.SettlePage).AddComponent<HarvestAssistantManage>(), 0);
        settle.gameObject.SetActive(true);
        settle.HarvestPrefab = Fill(Hidden("HarvestCell").AddComponent<StroageItemManage>()).gameObject;
        StroageItemManage storagePrefab = Fill(Hidden("StorageCell").AddComponent<StroageItemManage>());
        storagePrefab.ItemManageType = SettleItemManage.Stroage;
        settle.StoragePrefab = storagePrefab.gameObject;

        // The win's results lead to the settle page (ResultManage), which lays out its grids.
        Open(pages, PageMessage.PageSettle);
        StroageItemManage archer = settle.HarvestGrid.transform.GetChild(0).GetComponent<StroageItemManage>();
        // The player drags the archer into a free storage cell.
        settle.StorageGrid.transform.GetChild(0).GetComponent<StroageItemManage>().Init(archer.Avatar);
        archer.Init(null);
        pages.HandleMessage(PageMessage.PageMulti_SinglePlayerMode, null);
        // Back on the page and away again: nothing is sold twice.
        pages.HandleMessage(PageMessage.PageSettle, null);
        pages.HandleMessage(PageMessage.PageMulti_SinglePlayerMode, null);

        Assert.Equal((byte)ECreatureType.ARCHER_ZOMBIE, world.GetAssistantRepo()[0].mType);
        Assert.Single(world.GetAssistantRepo());
        Assert.Equal(coins + 30, world.WorldEconomic.TotalCoin);
        world.WorldEconomic.SetCash(0);
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal(coins + 30, world.WorldEconomic.TotalCoin);
        Assert.Single(world.GetAssistantRepo());
    }

    // The equipment page of a stored companion wearing a hat, the player owning one each of the
    // types given: its tabs (one radio group, the weapons' checked at the start), its slots, the list whose rows are made from a template when a tab is opened, the
    // detail panel and the drag cursor, all at one place on the screen. The page's companion
    // grid highlights the companion.
    static UIUpgrade EquipmentPage(EqType worn, params EqType[] owned)
    {
        PageSwitch pages = NewMenuScene();
        GameWorld world = GameWorld.GetInstance();
        SerializedAssistant companion = world.CreateSerializedAssistant(ECreatureType.SOLDIER_ZOMBIE);
        companion.mEquipments.mAccessory[2] = worn;
        world.AddAssistantRepo(companion);
        foreach (EqType type in owned)
        {
            world.WorldEconomic.SetAccessoryNum(type, 1);
        }
        SlotEquipment detail = Fill(Hidden("SlotEquipment", pages.UpgradePage).AddComponent<SlotEquipment>());
        detail.mEquipPropertyShow.SellButton.AddComponent<UILabel>();
        detail.gameObject.SetActive(true);
        UIUpgrade upgrade = Hidden("UIUpgrade", pages.UpgradePage).AddComponent<UIUpgrade>();
        upgrade.decorateLeftSlot = Slot(EqSlotType.EqSlotAccessoriesLeft, detail);
        upgrade.HatSlot = Slot(EqSlotType.EqSlotHat, detail);
        Fill(upgrade);
        foreach (UICheckbox tab in new UICheckbox[] { upgrade.WeaponCheckBox, upgrade.DecorateCheckBox, upgrade.HatCheckBox })
        {
            tab.radioButtonRoot = upgrade.transform;
            tab.startsChecked = tab == upgrade.WeaponCheckBox;
            tab.eventReceiver = upgrade.gameObject;
        }
        upgrade.gameObject.SetActive(true);
        GameObject panel = Hidden("Panel", pages.UpgradePage);
        panel.SetActive(true);
        EquipmentListManage list = Hidden("List", panel.transform).AddComponent<EquipmentListManage>();
        list.mUIGrid = list.gameObject.AddComponent<UIGrid>();
        list.mUIPanel = panel.AddComponent<UIPanel>();
        list.SellBuuton = new GameObject("Sell");
        list.UpgradeButton = new GameObject("Upgrade");
        list.mSlotEquipment = detail;
        list.Item = Hidden("Row");
        EquipmentGoodsItem row = Fill(list.Item.AddComponent<EquipmentGoodsItem>(), 0);
        row.SlotEquipment = detail;
        ZombieDragDropItem drag = list.Item.AddComponent<ZombieDragDropItem>();
        drag.draggablePanel = panel.AddComponent<UIDraggablePanel>();
        Fill(drag, 0).GoodsItemManage = row;
        list.gameObject.SetActive(true);
        Fill(Hidden("Cursor", pages.UpgradePage).AddComponent<EquipmentCursor>()).gameObject.SetActive(true);
        Open(pages, PageMessage.PageEquip);
        return upgrade;
    }

    static ZombieDragDropSurface Slot(EqSlotType type, SlotEquipment detail)
    {
        ZombieDragDropSurface slot = Fill(Hidden(type.ToString(), detail.transform.parent).AddComponent<ZombieDragDropSurface>(), 0);
        slot.mEqSlotType = type;
        slot.SlotEquipment = detail;
        slot.gameObject.AddComponent<BoxCollider>();
        slot.gameObject.SetActive(true);
        return slot;
    }

    [Fact]
    public void ReleasingTheHatSlotOverAnotherHatsRowSwapsTheHats()
    {
        UIUpgrade page = EquipmentPage(EqType.horn, EqType.knight, EqType.BRONZE_LV1);
        Transform rows = EquipmentListManage.GetInstance().transform;
        // The tabs' clicks list the accessories, then the hats.
        page.DecorateCheckBox.SendMessage("OnClick");
        Assert.Equal("BRONZE_LV1", rows.GetChild(0).name);
        page.HatCheckBox.SendMessage("OnClick");
        Assert.False(page.DecorateCheckBox.isChecked);
        GameObject knight = rows.GetChild(0).gameObject;
        Assert.Equal("knight", knight.name);

        // The finger takes the horn off the hat slot and lets it go over the knight's row.
        UICamera.Notify(page.HatSlot.gameObject, "OnPress", true);
        UICamera.hoveredObject = knight;
        UICamera.Notify(page.HatSlot.gameObject, "OnPress", false);

        Assert.Equal(EqType.knight, RoleBase.HighRole.mEquipments.mAccessory[2]);
        Assert.Equal(GameWorld.GetIcon(EqType.knight), page.HatSlot.Icon.spriteName);
        Assert.Equal(1, Economic.GetInstance().GetAccessoryNum(EqType.horn));
        Assert.Equal(0, Economic.GetInstance().GetAccessoryNum(EqType.knight));
    }

    [Fact]
    public void ARowDroppedOnAnEmptySlotIsWornThere()
    {
        UIUpgrade page = EquipmentPage(EqType.NONE, EqType.BRONZE_LV1);
        page.DecorateCheckBox.SendMessage("OnClick");
        GameObject bronze = EquipmentListManage.GetInstance().transform.GetChild(0).gameObject;

        // The finger presses the row, drags it sideways and lets it go over the empty left slot,
        // which NGUI's camera finds under it.
        Input.mousePosition = new Vector3(100, 100, 0);
        UICamera.Notify(bronze, "OnPress", true);
        Input.mousePosition = new Vector3(200, 100, 0);
        UICamera.Notify(bronze, "OnDrag", new Vector2(100, 0));
        UICamera.lastHit = new RaycastHit(page.decorateLeftSlot.collider, Vector3.zero);
        UICamera.Notify(bronze, "OnPress", false);

        Assert.Equal(EqType.BRONZE_LV1, RoleBase.HighRole.mEquipments.mAccessory[0]);
        Assert.Equal(0, Economic.GetInstance().GetAccessoryNum(EqType.BRONZE_LV1));
        Assert.False(bronze.activeSelf);
    }
}
