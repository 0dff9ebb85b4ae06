/// <summary>
/// Settlement menu state: Start loads the SETTLEMENT menu scene through HUDManager, and Update and
/// End do nothing.
/// </summary>
public class GameRewardMenuState : GameState
{
    public GameRewardMenuState()
	{

	}

    public override void Start(GameLogic gamelogic)
    {
        HUDManager.GetInstance().LoadMenuScene(EMenuState.SETTLEMENT);
    }

    public override void Update(GameLogic gamelogic)
    {
    }

    public override void End(GameLogic gamelogic)
    {
    }
}
