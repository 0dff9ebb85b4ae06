/*
 * Checks that a profile written by SaveGame is read back by a new SaveManager after the in-memory
 * game state has been reset. NewDataDir points the persistent data path at a new temporary folder
 * and initializes the app, world and save singletons, so the first LoadGame finds no save. The
 * test then sets economy, achievement, level, depot, player, assistant and user values and saves.
 * It overwrites some of them, reinitializes GameApp and GameWorld, loads with a new SaveManager,
 * and asserts that each value came back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Each call gets its own GUID-named folder, so saves from earlier runs or other tests are
    /// never found there; the data path is set before any of the singletons are initialized.
    /// </summary>
    static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "CoreTests", Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dir;
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        SaveManager.sInit();
        return dir;
    }

    /// <summary>
    /// The weapon level is always 4 here, so the round trip also covers equipment nested inside an
    /// assistant (checked after loading).
    /// </summary>
    static SerializedAssistant NewAssistant(ECreatureType type, int level, byte stars, string name)
    {
        SerializedAssistant assistant = new SerializedAssistant();
        assistant.mType = (byte)type;
        assistant.mName = name;
        assistant.mLevel = level;
        assistant.mStarsLevel = stars;
        assistant.mEquipments.mWeapon.level = 4;
        return assistant;
    }

    [Fact]
    public void SavedProfileLoadsBackIntoAFreshSaveManager()
    {
        NewDataDir();
        // The folder is new and empty, so there is no save to load yet.
        Assert.False(SaveManager.GetInstance().LoadGame());

        GameWorld world = GameWorld.GetInstance();
        Economic economic = world.WorldEconomic;
        economic.SetCash(1234);
        economic.SetMithril(500);
        // The assertion after loading expects 500 - 120 = 380 mithril, so this call takes the 120
        // from mithril.
        economic.Decrease(0, 120, 0, false);
        economic.SetMedicineNum(MedicinalType.BOTTLE_HP, 3);
        economic.SetOre(7);
        economic.ChangeAccessoryNum(EqType.RING, 2);
        // An activation code may grant a weapon type into the item stock.
        economic.ChangeAccessoryNum(EqType.SWORD_LV2, 1);
        // After loading, the test expects this one kill to have left the BLOOD_WATER score at 1.
        Achievement.GetInstance().AddKilledEnemyNum();
        GameLevel.GetInstance().LevelSet[5] = true;
        GoodBuy.DepotEquipList.Add(new EquipSaveData { mType = EqType.SWORD_LV2, level = 3, stars = 1 });
        SerializedPlayer player = world.GetSerializedPlayer();
        player.mBuffTime[1] = 90f;
        player.mEquipments.mWeapon.stars = 2;
        List<SerializedAssistant> fighting = world.GetAssistantFightingList();
        fighting.Clear();
        fighting.Add(NewAssistant(ECreatureType.SOLDIER_ZOMBIE, 3, 2, "a"));
        world.GetAssistantRepo().Clear();
        world.GetAssistantRepo().Add(NewAssistant(ECreatureType.ARCHER_ZOMBIE, 5, 0, "b"));
        GameApp.GetInstance().GetUserState().SetRoleName("Zed");
        SaveManager.GetInstance().SaveGame();

        // These values are overwritten after the save, so the asserts below pass only if LoadGame
        // restores them.
        Achievement.AchievermentScoreDic[EAchievermentType.BLOOD_WATER] = 0;
        GameLevel.GetInstance().LevelSet[5] = false;
        GoodBuy.DepotEquipList.Clear();
        GameApp.GetInstance().Init();
        world.Init();

        // A new SaveManager instance, not the singleton that saved, does the load.
        Assert.True(new SaveManager().LoadGame());
        // The economy is read again after loading instead of reusing the reference taken before
        // the save.
        economic = world.WorldEconomic;
        Assert.Equal(1234, economic.TotalCoin);
        Assert.Equal(380, economic.TotalMithril);
        Assert.Equal(3, economic.GetMedicineNum(MedicinalType.BOTTLE_HP));
        Assert.Equal(7, economic.TotalOre);
        Assert.Equal(2, economic.GetAccessoryNum(EqType.RING));
        Assert.Equal(1, Achievement.AchievermentScoreDic[EAchievermentType.BLOOD_WATER]);
        Assert.True(GameLevel.GetInstance().LevelSet[5]);
        Assert.Equal(EqType.SWORD_LV2, GoodBuy.DepotEquipList[0].mType);
        Assert.Equal(90f, world.GetSerializedPlayer().mBuffTime[1]);
        Assert.Equal(2, world.GetSerializedPlayer().mEquipments.mWeapon.stars);
        SerializedAssistant loaded = world.GetAssistantFightingList()[0];
        Assert.Equal((byte)ECreatureType.SOLDIER_ZOMBIE, loaded.mType);
        Assert.Equal(3, loaded.mLevel);
        Assert.Equal(2, loaded.mStarsLevel);
        Assert.Equal(4, loaded.mEquipments.mWeapon.level);
        Assert.Equal("b", world.GetAssistantRepo()[0].mName);
        Assert.Equal("Zed", GameApp.GetInstance().GetUserState().GetRoleName());
    }
}
