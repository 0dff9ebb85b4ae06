using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the player's progress to one file in Application.persistentDataPath and reads it back:
/// the save version, the settings and flags, the balances and stocks, the levels, the equipment
/// depot, the player, the fighting assistants and the spare ones, the achievement scores, in
/// that order.
/// </summary>
public class SaveManager
{
    public const int SAVE_VERSION = 32;
    public const string FILE_NAME = "save.dat";

    // The version of the save being read; the chunk readers skip what older saves lack.
    public static int CurrentVersion = SAVE_VERSION;

    private static SaveManager sInstance;

    public static void sInit()
    {
        if (sInstance == null)
        {
            sInstance = new SaveManager();
        }
    }

    public static SaveManager GetInstance()
    {
        return sInstance;
    }

    string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    // False when there is no save yet.
    public bool LoadGame()
    {
        if (!File.Exists(FilePath))
        {
            return false;
        }
        using (BinaryReader br = new BinaryReader(File.OpenRead(FilePath)))
        {
            CurrentVersion = br.ReadInt32();
            GlobalState gs = GameApp.GetInstance().GetGlobalState();
            gs.bPlaySound = br.ReadBoolean();
            gs.bAimAssist = br.ReadBoolean();
            gs.bIsNewReward = br.ReadBoolean();
            gs.UnlockLevel = br.ReadBoolean();
            gs.IsFinishAllLevel = br.ReadBoolean();
            gs.SurivivalWaveCount = br.ReadInt32();
            gs.TransformedZealot = br.ReadBoolean();
            gs.TransformedPoisonsac = br.ReadBoolean();
            gs.TransformedLich = br.ReadBoolean();
            gs.GamePlayed = br.ReadBoolean();
            for (int i = 0; i < gs.LevelPlayed.Length; i++)
            {
                gs.LevelPlayed[i] = br.ReadBoolean();
            }
            GameApp.GetInstance().GetUserState().SetRoleName(br.ReadString());

            GameWorld world = GameWorld.GetInstance();
            world.WorldEconomic.MyRead(br);
            GameLevel.GetInstance().LevelLoadSave(br);
            GoodBuy.Load(br);
            world.GetSerializedPlayer().Read(br);
            ReadAssistants(br, world.GetAssistantFightingList());
            ReadAssistants(br, world.GetAssistantRepo());
            // Saves before version 32 end before the achievement scores.
            foreach (EAchievermentType type in System.Enum.GetValues(typeof(EAchievermentType)))
            {
                Achievement.AchievermentScoreDic[type] = CurrentVersion >= 32 ? br.ReadInt32() : 0;
            }
        }
        return true;
    }

    public void SaveGame()
    {
        GameWorld world = GameWorld.GetInstance();
        SerializedPlayer player = world.GetSerializedPlayer();
        // The skill tree, level and record live in the local player while it exists.
        LocalPlayer local = LocalPlayer.GetInstance();
        if (local != null)
        {
            local.Write(ref player);
        }

        using (BinaryWriter bw = new BinaryWriter(File.Create(FilePath)))
        {
            CurrentVersion = SAVE_VERSION;
            bw.Write(SAVE_VERSION);
            GlobalState gs = GameApp.GetInstance().GetGlobalState();
            bw.Write(gs.bPlaySound);
            bw.Write(gs.bAimAssist);
            bw.Write(gs.bIsNewReward);
            bw.Write(gs.UnlockLevel);
            bw.Write(gs.IsFinishAllLevel);
            bw.Write(gs.SurivivalWaveCount);
            bw.Write(gs.TransformedZealot);
            bw.Write(gs.TransformedPoisonsac);
            bw.Write(gs.TransformedLich);
            bw.Write(gs.GamePlayed);
            foreach (bool played in gs.LevelPlayed)
            {
                bw.Write(played);
            }
            bw.Write(GameApp.GetInstance().GetUserState().GetRoleName());

            world.WorldEconomic.MyWrite(bw);
            GameLevel.GetInstance().LevelWriteSave(bw);
            GoodBuy.Save(bw);
            player.Write(bw);
            WriteAssistants(bw, world.GetAssistantFightingList());
            WriteAssistants(bw, world.GetAssistantRepo());
            foreach (EAchievermentType type in System.Enum.GetValues(typeof(EAchievermentType)))
            {
                bw.Write(Achievement.AchievermentScoreDic[type]);
            }
        }
    }

    // No cloud storage can be reached here (ICloudRMSManager reports it unavailable).
    public bool SaveToCloud()
    {
        if (!ICloudRMSManager.GetInstance().IsiCloudAvailable())
        {
            return false;
        }
        SaveGame();
        return true;
    }

    void WriteAssistants(BinaryWriter bw, List<SerializedAssistant> list)
    {
        bw.Write(list.Count);
        foreach (SerializedAssistant assistant in list)
        {
            assistant.Write(bw);
        }
    }

    void ReadAssistants(BinaryReader br, List<SerializedAssistant> list)
    {
        list.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            SerializedAssistant assistant = new SerializedAssistant();
            assistant.Read(br);
            list.Add(assistant);
        }
    }
}
