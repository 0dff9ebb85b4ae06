/*
 * Checks the summon page against a first-time profile. NewProfile builds the configuration and
 * audio objects, the save manager, the app and the world, with the save in a fresh temporary
 * folder. The test then pays for a super summon out of that profile's mithril and checks the
 * companion that gets stored.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AppJobsTests
{
    // The first-time profile of a start, with its save in a temporary folder.
    static GameWorld NewProfile()
    {
        // A new GUID folder on each call, so no save from another test is in it.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "AppJobsTests", Guid.NewGuid().ToString("N"));
        new GameObject(GameWorld.CONFIG_OBJECT).AddComponent<CreatureParameter>();
        new GameObject("GameAudio").AddComponent<AudioManager>();
        SaveManager.sInit();
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        GameWorld.GetInstance().FirstTimeGameLoad();
        return GameWorld.GetInstance();
    }

    static T Widget<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void SummonPaysItsMithrilAndStoresACompanionOfTheRolledStars()
    {
        GameWorld world = NewProfile();
        world.WorldEconomic.SetMithril(30);
        world.WorldEconomic.SlotsLimitNum = 5;
        SummonParameter summon = CreatureParameter.GetInstance().SummonParameter = new SummonParameter();
        summon.SuperMithril = 20;
        // Only the third entry is non-zero; the assert below expects star level 2.
        summon.Super = new float[] { 0, 0, 1 };
        GameObject page = new GameObject("Summon");
        // Kept inactive so that, in the stub, AddComponent does not wake SummonAssistantManage
        // before its effect, labels and stars are assigned; SetActive(true) below wakes it.
        page.SetActive(false);
        SummonAssistantManage manage = page.AddComponent<SummonAssistantManage>();
        manage.VFX_LevelUp = new GameObject("VFX");
        manage.VFX_LevelUp.SetActive(false);
        manage.NormalLabel = manage.SuperLabel = Widget<UILabel>("Price");
        manage.EliteStar = new UISprite[] { Widget<UISprite>("Star1"), Widget<UISprite>("Star2") };
        manage.SkillIconManage = new SkillIconManage[0];
        page.SetActive(true);

        page.SendMessage("SummonAssistantSuper");
        // No second summon while the first one's effect shows.
        page.SendMessage("SummonAssistantSuper");

        // 30 mithril less one summon's 20 is 10, so only one summon was paid for.
        Assert.Equal(10, world.WorldEconomic.TotalMithril);
        Assert.Equal(1, world.GetAssistantRepoCount());
        Assert.Equal(2, world.GetAssistantRepo()[0].mStarsLevel);
    }
}
