/// <summary>
/// Multi-scene menu state: Start clears the battle through GameWorld and loads the MULTI_SCENE
/// menu, and every Update refreshes buffs with false passed in.
/// </summary>
class MultipleSceneMenuState : GameState
{
    public MultipleSceneMenuState()
    {

    }

    public override void Start(GameLogic gamelogic)
    {
        GameWorld.GetInstance().CleanBattle();
        HUDManager.GetInstance().LoadMenuScene(EMenuState.MULTI_SCENE);
    }

    public override void Update(GameLogic gamelogic)
    {
        GameWorld.GetInstance().UpdateBuff(false);
    }

    public override void End(GameLogic gamelogic)
    {
    }
};
