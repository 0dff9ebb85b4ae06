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
        string save = Path.Combine(data, SaveManager.FILE_NAME);
        RunHost(data, 10);
        // The first start's save holds a first-time profile: the Infect skill taken, with its point.
        Application.persistentDataPath = data;
        GameApp.GetInstance().Init();
        GameWorld.GetInstance().Init();
        SaveManager.sInit();
        Assert.True(SaveManager.GetInstance().LoadGame());
        SerializedPlayer player = GameWorld.GetInstance().GetSerializedPlayer();
        Assert.Equal((int)ESkillType.Infect, player.TakedSkill);
        Assert.Equal(1, player.mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Infect]);

        // Coins put in the save come back in the one that the second start writes as it quits.
        GameWorld.GetInstance().WorldEconomic.SetCash(500);
        SaveManager.GetInstance().SaveGame();
        DateTime written = File.GetLastWriteTimeUtc(save);
        RunHost(data, 10);
        Assert.NotEqual(written, File.GetLastWriteTimeUtc(save));
        GameWorld.GetInstance().WorldEconomic.SetCash(0);
        Assert.True(SaveManager.GetInstance().LoadGame());
        Assert.Equal(500, GameWorld.GetInstance().WorldEconomic.TotalCoin);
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
}
