using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AppJobsTests
{
    // The first-time profile of a start, with its save in a temporary folder.
    static GameWorld NewProfile()
    {
        Engine.Reset();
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
    public void ShopBuyWithCoinsSpendsThemAndAddsTheItem()
    {
        Economic economic = NewProfile().WorldEconomic;
        economic.SetCash(100);
        AccessMedDetailManage detail = Widget<AccessMedDetailManage>("Detail");
        detail.ShowChild = new GameObject("Child");
        detail.Icon = Widget<UISprite>("Icon");
        detail.HatPosition = new GameObject("Hat").transform;
        detail.Name = Widget<UILabel>("Name");
        detail.Detail = Widget<UILabel>("Text");
        GameObject row = new GameObject("Row");
        row.SetActive(false);
        MedicinalItemManage item = row.AddComponent<MedicinalItemManage>();
        item.HightLightBack = item.Icon = item.moneyBack = item.CurrencySymbol = Widget<UISprite>("Sprite");
        item.mNum = item.mPrice = Widget<UILabel>("Label");
        item.Init(new MedicinalProperty { type = MedicinalType.BOTTLE_HP, coin = 60 });
        row.SetActive(true);
        GameObject buy = new GameObject("Buy");
        buy.AddComponent<GoodBuy>();
        Engine.Step();

        row.SendMessage("OnClick");
        buy.SendMessage("OnClick");
        // The second buy finds too few coins left.
        buy.SendMessage("OnClick");

        Assert.Equal(40, economic.TotalCoin);
        Assert.Equal(1, economic.GetMedicineNum(MedicinalType.BOTTLE_HP));
        Assert.Equal("1", item.mNum.text);
    }

    [Fact]
    public void SummonPaysItsMithrilAndStoresACompanionOfTheRolledStars()
    {
        GameWorld world = NewProfile();
        world.WorldEconomic.SetMithril(30);
        world.WorldEconomic.SlotsLimitNum = 5;
        SummonParameter summon = CreatureParameter.GetInstance().SummonParameter = new SummonParameter();
        summon.SuperMithril = 20;
        summon.Super = new float[] { 0, 0, 1 };
        GameObject page = new GameObject("Summon");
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

        Assert.Equal(10, world.WorldEconomic.TotalMithril);
        Assert.Equal(1, world.GetAssistantRepoCount());
        Assert.Equal(2, world.GetAssistantRepo()[0].mStarsLevel);
    }
}
