/*
 * Tests that drive the app's start and its online features against local HTTP services, which each
 * test starts and closes in a finally block so the ports are freed even when an assertion fails.
 * Every test starts a fresh run on a save folder of its own and advances the engine one frame at a
 * time. Clicks go through SendMessage followed by a step. The tests then check the captured
 * console text, the message box's event id, the economy totals and the files on disk.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

// The start's HTTP services against their stand-in (stubs/Server/HttpServices.cs), which each test
// starts on its fixed ports and stops.
public class ServicesTests
{
    static string NewDevice()
    {
        // The Guid's "N" form gives 32 hex digits with no hyphens, so each call yields a fresh
        // folder path and no two runs share a save. The folder is not created here.
        return Path.Combine(Path.GetTempPath(), "ServicesTests", Guid.NewGuid().ToString("N"));
    }

    // A new run of the app as the host starts it, on a device (save folder) of its own.
    static void StartApp(string device)
    {
        FirstScene.NewRun();
        // The save folder is assigned after NewRun and before StartLauncher, so anything the
        // launcher reads or writes goes to this device's folder.
        Application.persistentDataPath = device;
        FirstScene.StartLauncher();
        Engine.Step();
    }

    static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
        // The step lets the click's effects run before the caller asserts on them.
        Engine.Step();
    }

    static GameObject MessageButton(UIMsg.UIMsgButton id)
    {
        UIMsgButton button = new GameObject("Button" + id).AddComponent<UIMsgButton>();
        button.eventID = id;
        // Ties the button to the message the box currently holds, so clicking it answers whatever
        // message is open, such as the download offer.
        button.m_UIMsg = UIMsgBox.instance.m_Msg;
        return button.gameObject;
    }

    [Fact]
    public void StartAsksTheAdsAndReceiptServices()
    {
        HttpListener services = HttpServices.Start();
        // Console output is captured because the service requests are checked in its text. The
        // original writer is restored in finally.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            StartApp(NewDevice());
            Engine.Step();
        }
        finally
        {
            Console.SetOut(console);
            services.Close();
        }
        // These checks run after the services close, on the text gathered from both frames: the
        // ads request on port 8088 and the receipt request on port 7671.
        Assert.Contains("HTTP 8088 /AdvertServer/GetAdvertControl", log.ToString());
        Assert.Contains("appstatus:0", log.ToString());
        Assert.Contains("HTTP 7671 /IapStatServer/GetVerifyLen", log.ToString());
    }

    [Fact]
    public void ActivationCodeIsCreditedOnceAndRefusedAfterAndTimesOutWithoutTheService()
    {
        StartApp(NewDevice());
        GameObject page = new GameObject("ActiveCode");
        page.SetActive(false);
        UIActiveCode active = page.AddComponent<UIActiveCode>();
        active.m_SureBtn = new GameObject("Sure");
        active.m_code1 = new GameObject("Code1").AddComponent<UIInput>();
        active.m_code2 = new GameObject("Code2").AddComponent<UIInput>();
        active.m_code1.label = active.m_code1.gameObject.AddComponent<UILabel>();
        active.m_code2.label = active.m_code2.gameObject.AddComponent<UILabel>();
        page.SetActive(true);
        Economic economic = Economic.GetInstance();
        // Totals are taken before any code is entered, so the final checks are relative: one
        // credit adds 50 mithril and 1000 gold.
        int mithril = economic.TotalMithril, gold = economic.TotalCoin;

        // No service answers: the wait shows its time-out message after its 60 seconds, not before.
        active.m_code1.text = "ZOMBIE2026";
        Click(active.m_SureBtn);
        // Right after the click no message is shown yet, so the time-out is not immediate.
        Assert.False(UIMsgBox.instance.IsMessageShow());
        // 61 × 30 = 1830 steps, one second past the 60-second wait if the engine runs 30 steps a
        // second.
        for (int i = 0; i < 61 * 30; i++)
        {
            Engine.Step();
        }
        Assert.Equal(12, UIMsgBox.instance.m_Msg.EventId);

        HttpListener services = HttpServices.Start();
        try
        {
            int[] events = new int[2];
            for (int i = 0; i < 2; i++)
            {
                // The same code is entered on both passes, so the second pass is refused as
                // already used instead of being credited again.
                active.m_code1.text = "ZOMBIE2026";
                Click(active.m_SureBtn);
                Engine.Step();
                events[i] = UIMsgBox.instance.m_Msg.EventId;
            }
            // 10: the code's reward credited; 14: the code already used on this device.
            Assert.Equal(new[] { 10, 14 }, events);
        }
        finally
        {
            services.Close();
        }
        // Only one credit lands even though the code was submitted three times.
        Assert.Equal(mithril + 50, economic.TotalMithril);
        Assert.Equal(gold + 1000, economic.TotalCoin);
    }

    [Fact]
    public void ClaimedDailyRewardIsCreditedAndSaved()
    {
        HttpListener services = HttpServices.Start();
        Economic economic;
        int mithril;
        try
        {
            StartApp(NewDevice());
            economic = Economic.GetInstance();
            mithril = economic.TotalMithril;
            GameObject panel = new GameObject("DailyReward");
            // The panel stays inactive until every field is set, so activating it starts the
            // component with its items wired.
            panel.SetActive(false);
            UIDailyReward reward = panel.AddComponent<UIDailyReward>();
            reward.m_Panel = new GameObject("Panel");
            // Every item gets all of its state objects, so the panel can switch any of them on or
            // off without a null.
            reward.m_Items = new UIRewardItem[7];
            for (int i = 0; i < reward.m_Items.Length; i++)
            {
                UIRewardItem item = reward.m_Items[i] = new GameObject("Day" + i).AddComponent<UIRewardItem>();
                item.yesterDay = new GameObject(); item.today = new GameObject(); item.tomorrow = new GameObject();
                item.retriveNow = new GameObject(); item.alreadyRetrived = new GameObject();
                item.mithirl = item.gameObject.AddComponent<UILabel>();
            }
            panel.SetActive(true);
            Engine.Step();
            // A new device's first day: 5 mithril wait.
            Assert.True(reward.m_Items[0].retriveNow.activeSelf);
            Assert.Equal("5", reward.m_Items[0].mithirl.text);

            Click(reward.m_Items[0].retriveNow);
            Engine.Step();
            Assert.False(reward.m_Panel.activeSelf);
        }
        finally
        {
            services.Close();
        }
        Assert.Equal(mithril + 5, economic.TotalMithril);
        // Zeroing mithril and then loading shows that the claimed reward came from the save, not
        // from memory.
        economic.SetMithril(0);
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal(mithril + 5, economic.TotalMithril);
    }

    // The online button of a started app offers the content download; its Ok starts the download.
    static GameObject AcceptTheDownloadOffer()
    {
        GameObject online = new GameObject("Online");
        online.AddComponent<NetworkSwitch>();
        Click(online);
        Assert.Equal((int)MsgId.DOWNLOAD_DATA, UIMsgBox.instance.m_Msg.EventId);
        Click(MessageButton(UIMsg.UIMsgButton.OK));
        // One file a frame.
        for (int i = 0; i < 3; i++)
        {
            Engine.Step();
        }
        return online;
    }

    [Fact]
    public void ContentIsDownloadedOnceAndOfferedAgainWhenTheServersFileChanged()
    {
        string content = Path.Combine(AppContext.BaseDirectory, "Content");
        // The server side serves files from Content/v{GameDataVersion}/lv1 under the test output
        // folder. Local copies land under the device folder.
        string server = Path.Combine(content, "v" + GlobalState.GameDataVersion, "lv1");
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, "map.assetsBundles"), "map 1");
        File.WriteAllText(Path.Combine(server, "level.unity3d"), "level");
        string device = NewDevice();
        string local = Path.Combine(device, "galtelor.ZombiesData", "lv1");
        // This back-dated timestamp acts as a marker: if level.unity3d were downloaded again, its
        // write time would no longer equal it.
        DateTime old = new DateTime(2020, 1, 1);
        HttpListener services = HttpServices.Start();
        try
        {
            StartApp(device);
            GameObject online = AcceptTheDownloadOffer();
            Assert.Equal("map 1", File.ReadAllText(Path.Combine(local, "map.assetsBundles")));
            Assert.Equal("level", File.ReadAllText(Path.Combine(local, "level.unity3d")));
            // Downloaded: the online button goes on to the role name.
            Click(online);
            Assert.Equal(200, UIMsgBox.instance.m_Msg.EventId);

            // Only the map file changes on the server, while the local level file is back-dated.
            // The second download should therefore replace the map and leave the level file alone.
            File.WriteAllText(Path.Combine(server, "map.assetsBundles"), "map 2");
            File.SetLastWriteTime(Path.Combine(local, "level.unity3d"), old);
            StartApp(device);
            AcceptTheDownloadOffer();
            Assert.Equal("map 2", File.ReadAllText(Path.Combine(local, "map.assetsBundles")));
            // The file whose MD5 matches the server's is not fetched again.
            Assert.Equal(old, File.GetLastWriteTime(Path.Combine(local, "level.unity3d")));
        }
        finally
        {
            services.Close();
            // The served content is deleted so the next run writes its own.
            Directory.Delete(content, true);
        }
    }
}
