/// <summary>
/// State constants numbered 0–6, so NO_STATE at 0 is the enum's default value.
/// </summary>
public enum ControllableStateConst
{
	NO_STATE,
	
	ENGINEER_GUN_RUN,
	ENGINEER_GUN_FIRE,
	ENGINEER_GUN_CANNON,
	ENGINEER_GUN_RUN_FIRE,
	ENGINEER_GUN_RUN_CANNON,
	
	KNOCKED,
}
