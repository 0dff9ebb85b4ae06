/// <summary>
/// Abstract base for the controller's states: Start, Update and End must be overridden, while
/// FixedUpdate and LateUpdate default to doing nothing.
/// </summary>
public abstract class GameState
{
    protected GameState()
    {
    }

    abstract public void Start(GameLogic gamelogic);
    abstract public void Update(GameLogic gamelogic);
    abstract public void End(GameLogic gamelogic);
    virtual public void FixedUpdate(GameLogic gamelogic)
    {
    }
    virtual public void LateUpdate(GameLogic gamelogic)
    {
    }
}
