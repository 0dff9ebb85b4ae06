using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    // Runs the start program (host) as its own process, as a player's start is.
    static string RunHost(string dataDir, int frames, string input = "")
    {
        ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
            "\"" + Path.Combine(AppContext.BaseDirectory, "host.dll") + "\" --frames " + frames + " --data \"" + dataDir + "\"");
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            process.BeginErrorReadLine();
            System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(60000))
            {
                process.Kill(true);
            }
            return output.Result;
        }
    }

    static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "StartTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FirstStartSavesTheNewProfileAndSecondStartLoadsIt()
    {
        string data = TempDir();
        string first = RunHost(data, 10);
        Assert.Contains("No save: first-time profile", first);
        Assert.True(File.Exists(Path.Combine(data, SaveManager.FILE_NAME)));
        string second = RunHost(data, 10);
        Assert.Contains("Save loaded", second);
        Directory.Delete(data, true);
    }

    [Fact]
    public void EscapeOpensTheQuitConfirmationWhoseOkSavesTheProfileAndQuits()
    {
        string data = TempDir();
        // A second Escape by mistake leaves the open confirmation as it is. The frames would run
        // on for good: the save that the end of the program writes comes only if OK quits.
        string output = RunHost(data, int.MaxValue, "key Escape\nkey Escape\nclick AndroidMessageBox/OK\n");
        Assert.Contains("Message 100: Quit the game?", output);

        // The save holds this run's profile: a new one, played once.
        Application.persistentDataPath = data;
        SaveManager.sInit();
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.True(GameApp.GetInstance().GetGlobalState().GamePlayed);
        Directory.Delete(data, true);
    }

    static void NewSceneWithMessageBox()
    {
        GameObject box = new GameObject("AndroidMessageBox");
        box.AddComponent<UILabel>();
        box.AddComponent<UIMsg>();
        box.AddComponent<UIMsgBox>();
    }

    [Fact]
    public void StorePurchaseIsRefusedAndLeavesMithrilUnchanged()
    {
        NewSceneWithMessageBox();
        UnlockLevelIAP check = new GameObject("GameLauncher").AddComponent<UnlockLevelIAP>();
        Economic economic = new Economic();
        int mithril = economic.TotalMithril;

        IAP.Purchase("mithril_64");
        check.StartCheckPurchaseMithirl(new IAPItem { Mithril = 64 }, null);
        Engine.Step();

        Assert.Equal(mithril, economic.TotalMithril);
        Assert.Equal(29, UIMsgBox.instance.m_Msg.EventId);
    }

    [Fact]
    public void LocalizedStringIsFormattedWithItsValues()
    {
        LocalizationManager.GetInstance().currentLanguage = SystemLanguage.English;
        Assert.Equal("Wave 3 cleared!", LocalizationManager.GetInstance().GetString("ARENA_WAVEFINISH", 3));
    }
}
