/// <summary>
/// Settings and progress flags of the whole game, kept in the save by SaveManager.
/// </summary>
public class GlobalState
{
    // The client version sent at login, and the version of the downloadable data it asks for.
    public static string version = "1.0";
    public static int GameDataVersion = 1;

    public bool bInit;
    public bool bPlaySound = true;
    public bool bAimAssist = true;
    public bool bIsNewReward;
    // The full game and multiplayer are unlocked only by the purchase.
    public bool UnlockLevel;
    public bool IsFinishAllLevel;
    public int SurivivalWaveCount;
    public bool NeedCheckEquip;
    public bool NeedCheckSkill;
    public bool NeedCheckTeam;
    public bool TransformedZealot;
    public bool TransformedPoisonsac;
    public bool TransformedLich;
    public bool GamePlayed;
    public bool[] LevelPlayed = new bool[GameLevel.GetInstance().LevelNum()];

    public bool GetPlaySound()
    {
        return bPlaySound;
    }

    // The first start of the game is reported once.
    public void GameFirstPlay()
    {
        if (!GamePlayed)
        {
            GamePlayed = true;
            UMeng._PlayLevel(UMeng.GAME_FIRST_PLAY, string.Empty);
        }
    }

    public bool FirstPlayLevel(int levelIndex)
    {
        bool first = !LevelPlayed[levelIndex];
        LevelPlayed[levelIndex] = true;
        return first;
    }
}
