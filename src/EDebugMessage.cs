/// <summary>
/// Debug commands numbered implicitly from 0 (OpenDebugHud) to 14 (IncreaseSurvivalWave).
/// </summary>
public enum EDebugMessage
{
	OpenDebugHud,
	Invincible,
	IncreaseAttack,
	IncreaseMoney,
	IncreasePlayerLevel,
	EnableAllLevels,
	AddAssist,
	SkillUpdate1,
	SkillUpdate2,
	DebugHitNum,
	AddDeadlyVenomAssist,
	DebugCollision,
	AllAssistsWeapon,
	ChangeSurvivalWave,
	IncreaseSurvivalWave,
}
