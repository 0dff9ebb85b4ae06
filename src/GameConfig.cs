/// <summary>
/// Lazily created singleton with no state; LoadSceneConfig has an empty body.
/// </summary>
public class GameConfig
{
	public GameConfig()
	{
	}

	protected static GameConfig instance = null;

	public static GameConfig GetInstance()
	{
		if (GameConfig.instance == null)
		{
			GameConfig.instance = new GameConfig();
		}
		return GameConfig.instance;
	}

	public void LoadSceneConfig()
	{
	}
}
