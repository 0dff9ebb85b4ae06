/// <summary>
/// Battle state that forwards each lifecycle callback to the matching battle method on GameLogic,
/// and releases the team setup page before the battle starts.
/// </summary>
public class GameBattleState : GameState
{
    public GameBattleState()
	{

	}

    public override void Start(GameLogic gamelogic)
    {
        UITeamSetupPage.sRelease();
        gamelogic.BattleStart();
    }

    public override void Update(GameLogic gamelogic)
    {
        gamelogic.BattleUpdate();
    }

    public override void End(GameLogic gamelogic)
    {
        gamelogic.BattleEnd();
    }

    public override void FixedUpdate(GameLogic gamelogic)
    {
        gamelogic.BattleFixedUpdate();
    }

    public override void LateUpdate(GameLogic gamelogic)
    {
        gamelogic.BattleLateUpdate();
    }
}
