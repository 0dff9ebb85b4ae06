/// <summary>
/// What is being played: alone or over the Internet (TypeOfNetwork), the story, the survival arena
/// or an online match (SubModePlay), and which online mode (ModePlay).
/// </summary>
public class GameMode
{
    public NetworkType TypeOfNetwork = NetworkType.Single;
    public SubMode SubModePlay = SubMode.Story;
    public Mode ModePlay = Mode.CatchFlag;

    public GameModeManager.BattleProgress BattleState
    {
        get
        {
            GameStateController controller = GameStateController.sGetInstance();
            return (controller != null && controller.IsInBattle()) ? GameModeManager.BattleProgress.InBattle : GameModeManager.BattleProgress.NotInBattle;
        }
    }

    public bool IsSingle()
    {
        return TypeOfNetwork == NetworkType.Single;
    }

    // Packets and the network clock are pumped while online with a server connection made.
    public bool IsConnNetwork()
    {
        return TypeOfNetwork == NetworkType.MultiPlayer_Internet && GameApp.GetInstance().GetNetworkManager() != null;
    }

    public bool IsMultiPlayer()
    {
        return TypeOfNetwork == NetworkType.MultiPlayer_Internet;
    }

    public bool IsMultiPlayerMode()
    {
        return SubModePlay == SubMode.Multiplayer;
    }

    public bool IsCatchFlagMode()
    {
        return IsMultiPlayer() && ModePlay == Mode.CatchFlag;
    }

    public bool IsFFAMode()
    {
        return IsMultiPlayer() && ModePlay == Mode.FreeForAll;
    }

    public bool IsPlayingArenaSubMode()
    {
        return SubModePlay == SubMode.Arena_Survival;
    }
}
