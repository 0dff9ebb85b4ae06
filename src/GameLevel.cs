/*
 * Tracks which story levels are unlocked and the reward state of each level, held in one shared
 * instance created when the class is first used. FinishCurrentLevel matches mCurrentLevelName
 * against the name table, unlocks that level and the next one, and moves its reward state from not
 * finished to waiting. GetRewardLevelIndex finds the first waiting level, and SaveRewardLevel
 * marks it rewarded and saves the game. LevelWriteSave and LevelLoadSave serialise both arrays in
 * the same order; the reward bytes are read only from save version 31 on.
 */
using System.IO;

public class GameLevel
{
	public static int Chapter = 0;
	public static int CurrentFinishLevelIndex = -1; // start from 0
	
    /// <summary>
    /// Per-level reward states. FinishCurrentLevel and SaveRewardLevel only ever move a level
    /// forward through them.
    /// </summary>
    const byte NOT_FINISH = 0;
    const byte WAIT_REWARD = 1;
    const byte ALREADY_REWARDED = 2;

	private static GameLevel ME = new GameLevel();
    public int nextLevel;
	
	public bool[] LevelSet;
	public string[] LevelName;
	public string mCurrentLevelName;
	public bool IsFinishAllLevel;

    private byte[] levelRewardStatus;
	
	private GameLevel()
	{
		LevelName = new string[] {
									"Level1-1", "Level1-2", "Level1-3", "Level1-4", "Level1-5", "Level1-6", "Level1-7", 
									"Level2-1", "Level2-2", "Level2-3", "Level2-4", "Level2-5", "Level2-6", "Level2-7", 
									"Level3-1", "Level3-2", "Level3-3", "Level3-4", "Level3-5", "Level3-6", "Level3-7",
									"Level4-1", "Level4-2", "Level4-3", "Level4-4", "Level4-5", "Level4-6", "Level4-7",
									"Level5-1", "Level5-2", "Level5-3", "Level5-4", "Level5-5", "Level5-6", "Level5-7",
									"demo_level"
								 };
									
		// Both arrays are sized from LevelName, so the save layout depends on its 36 names.
		LevelSet = new bool[LevelName.Length];
		mCurrentLevelName = "";
	    nextLevel = 0;
		Init();

        levelRewardStatus = new byte[LevelName.Length];
        for (int i = 0; i < levelRewardStatus.Length; i++)
        {
            levelRewardStatus[i] = NOT_FINISH;
        }
	}
	
	public static GameLevel GetInstance()
	{
		return ME;
	}
	
	public void Init()
	{
		LevelSet[0] = true; // unlock Level1-1
	}
	
	public int LevelNum()
	{
		return LevelName.Length;
	}
	
	/************************************************
	 * SAVE/LOAD to file
	 ***********************************************/
	public void LevelLoadSave(BinaryReader br)
	{
		for (int i = 0; i < LevelSet.Length; i++)
		{
			LevelSet[i] = br.ReadBoolean();
		}

        // Older saves have no reward bytes, so every level keeps its current state, which is
        // NOT_FINISH on a fresh instance.
        if (SaveManager.CurrentVersion >= 31)
        {
            for (int i = 0; i < levelRewardStatus.Length; i++)
            {
                levelRewardStatus[i] = br.ReadByte();
            }
        }
	}
	
	public void LevelWriteSave(BinaryWriter bw)
	{
		for (int i = 0; i < LevelSet.Length; i++)
		{
			bw.Write(LevelSet[i]);
		}

        for (int i = 0; i < levelRewardStatus.Length; i++)
		{
			bw.Write(levelRewardStatus[i]);
		}
	}

	/************************************************
	 * Level management
	 ***********************************************/
	public void FinishCurrentLevel()
	{
	    int finishedIndex = -1;
        for (int i = 0; i < LevelName.Length; i++)
		{
            if (LevelName[i].EndsWith(mCurrentLevelName))
			{
				LevelSet[i] = true;
				// For the last name, nextLevel stays on i, so finishing it unlocks nothing new.
				nextLevel = ((i+1) < LevelName.Length)? (i+1) : i;
				LevelSet[nextLevel] = true;
                finishedIndex = i;
                break;
			}
		}

        // Set to -1 when no name matched, and in that case no reward state changes.
        CurrentFinishLevelIndex = finishedIndex;

        if (finishedIndex != -1 && levelRewardStatus[finishedIndex] == NOT_FINISH)
        {
            levelRewardStatus[finishedIndex] = WAIT_REWARD;
        }

		GlobalState gs = GameApp.GetInstance().GetGlobalState();
		if (mCurrentLevelName.Equals("Level5-7") && !gs.IsFinishAllLevel)
		{
			gs.IsFinishAllLevel = true;
			IsFinishAllLevel = true;
		}

	}

    public int GetRewardLevelIndex()
    {
        int index = -1;
        for (int i = 0; i < levelRewardStatus.Length; i++)
        {
            if (levelRewardStatus[i] == WAIT_REWARD)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public void SaveRewardLevel(int levelIndex)
    {
        if (levelIndex >= 0 && levelIndex < levelRewardStatus.Length && levelRewardStatus[levelIndex] == WAIT_REWARD)
        {
            levelRewardStatus[levelIndex] = ALREADY_REWARDED;

            // save it
            SaveManager.GetInstance().SaveGame();
        }
    }
}
