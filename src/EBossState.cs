/// <summary>
/// Boss phases numbered 0–3, with NORMAL at 0 being the default value.
/// </summary>
public enum EBossState
{
	NORMAL,
	BATTLE,
	LOSE,
	WIN
};
