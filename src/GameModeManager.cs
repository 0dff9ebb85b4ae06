public class GameModeManager
{
    // Where the local game stands: in a running battle or not.
    public enum BattleProgress
    {
        NotInBattle,
        InBattle,
    }
}
