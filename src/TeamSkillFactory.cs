/// <summary>
/// Keeps one shared instance created by sInit; GetInstance returns null until sInit has run.
/// </summary>
public class TeamSkillFactory
{
	private static TeamSkillFactory ME;

	public TeamSkillFactory()
	{
	}

	public static void sInit()
	{
		TeamSkillFactory.ME = new TeamSkillFactory();
		TeamSkillFactory.ME.Init();
	}

	public static TeamSkillFactory GetInstance()
	{
		return TeamSkillFactory.ME;
	}

	private void Init()
	{
	}
}
