using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuJobsTests
{
    // The first-time profile of a start, with its save in a temporary folder, and the message
    // boxes that the start puts in the scene.
    static GameWorld NewProfile()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MenuJobsTests", Guid.NewGuid().ToString("N"));
        GameObject config = new GameObject(GameWorld.CONFIG_OBJECT);
        config.AddComponent<CreatureParameter>();
        config.AddComponent<FightConfig>();
        new GameObject("GameAudio").AddComponent<AudioManager>();
        SaveManager.sInit();
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        GameWorld.GetInstance().FirstTimeGameLoad();
        GameWorld.GetInstance().InitLocalPlayer();
        GameObject box = new GameObject("AndroidMessageBox");
        box.AddComponent<UILabel>();
        box.AddComponent<UIMsg>();
        box.AddComponent<UIMsgBox>();
        GameObject messageBox = Inactive("MessageBox");
        UIMessageBox manage = messageBox.AddComponent<UIMessageBox>();
        Parts(manage.PopWarningManage = Inactive("PopWarning").AddComponent<PopWarningManage>()).gameObject.SetActive(true);
        Parts(manage);
        messageBox.SetActive(true);
        return GameWorld.GetInstance();
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Each object, transform or component that a page script is given and does not hold yet,
    // blank, as the page's prefab would hold it.
    static T Parts<T>(T script) where T : Component
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.GetValue(script) as UnityEngine.Object != null || f.IsStatic)
                continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, new GameObject(f.Name));
            else if (f.FieldType == typeof(Transform))
                f.SetValue(script, new GameObject(f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                f.SetValue(script, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        return script;
    }

    static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
    }

    [Fact]
    public void OptionButtonsSetSoundAndAimAndTheIdLabelShowsTheDeviceId()
    {
        GameWorld world = NewProfile();
        GameApp.GetInstance().UUID = "device-7";
        GameObject page = Inactive("Options");
        StartMenuManage menu = page.AddComponent<StartMenuManage>();
        menu.OptionManage = Parts(page.AddComponent<OptionManage>());
        Parts(menu).AchievermentGrid.AddComponent<UIGrid>();
        Parts(menu.ItemPrefab.AddComponent<AchievermentItemManage>());
        foreach (OptionButtonChild button in new OptionButtonChild[] { menu.OptionManage.SoundOn, menu.OptionManage.SoundOff, menu.OptionManage.CombomOn, menu.OptionManage.CombomOff })
            Parts(button);
        page.SetActive(true);
        UILabel id = new GameObject("ID").AddComponent<UILabel>();
        id.gameObject.AddComponent<UIUUID>();
        GameObject mute = new GameObject("Mute");
        mute.AddComponent<StartMenuSender>().Message = StartButtonType.SoundOn;
        GameObject aimOff = new GameObject("AimOff");
        aimOff.AddComponent<StartMenuSender>().Message = StartButtonType.CombomOff;
        Engine.Step();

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
        SceneConfig.GetSceneConfig().SetDownloadStatus((int)SeparateLevel.lv1, SceneConfig.DATA_NORMAL);
        new GameObject("GameLauncher").AddComponent<UnlockLevelIAP>();
        GameObject online = new GameObject("Online");
        online.AddComponent<NetworkSwitch>();
        int mithril = world.WorldEconomic.TotalMithril;

        Click(online);
        Assert.Equal(LocalizationManager.GetInstance().GetString("LOC_UNLOCK_MP_TITLE"), UIMsgBox.instance.m_Msg.m_Information.text);
        Assert.False(GameApp.GetInstance().GetGlobalState().UnlockLevel);
        Assert.Null(GameApp.GetInstance().GetNetworkManager());

        UIVipPack pack = Parts(new GameObject("VipPack").AddComponent<UIVipPack>());
        Engine.Step();
        Click(pack.m_goldpackage);
        Engine.Step();
        Assert.Equal(29, UIMsgBox.instance.m_Msg.EventId);
        Assert.Equal(mithril, world.WorldEconomic.TotalMithril);
    }

    [Fact]
    public void SkillPointGoesToTheChosenSkillAndIntoTheSavedPlayer()
    {
        GameWorld world = NewProfile();
        world.GetSerializedPlayer().mTotalPointNum = 2;
        world.InitLocalPlayer();
        GameObject page = Inactive("Skill");
        SkillTreeManage tree = page.AddComponent<SkillTreeManage>();
        SkillPopup popup = Parts(Inactive("Popup").AddComponent<SkillPopup>());
        ButtonHighLight upgrade = Parts(popup.upgradeButton.AddComponent<ButtonHighLight>());
        UISkillButtonScript command = SkillButton(page, SkillTree.ECharacterSkillType.Skill_Command, popup);
        UISkillButtonScript spray = SkillButton(page, SkillTree.ECharacterSkillType.Skill_Spray, popup);
        UILabel total = new GameObject("Total").AddComponent<UILabel>();
        total.gameObject.AddComponent<UITotalSkillPoint>();
        page.SetActive(true);
        tree.Refresh();
        Assert.True(spray.LockMask.activeSelf);

        Click(command.gameObject);
        Click(popup.upgradeButton);

        Assert.True(command.LevelInfo.skillLevelStar[0].activeSelf);
        Assert.Equal("Total Point: 1", total.text);
        Assert.Equal(1, world.GetSerializedPlayer().mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Command]);
        Assert.Equal(1, world.GetSerializedPlayer().mTotalPointNum);
    }

    static UISkillButtonScript SkillButton(GameObject page, SkillTree.ECharacterSkillType type, SkillPopup popup)
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.parent = page.transform;
        UISkillButtonScript button = go.AddComponent<UISkillButtonScript>();
        button.m_SkillType = type;
        button.Popup = popup;
        Parts(button);
        button.LevelInfo.skillLevelStar = new GameObject[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        return button;
    }
}
