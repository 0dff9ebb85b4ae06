/// <summary>
/// Menu states numbered 0–11 in order, with NONE pinned at 10000 so it stays apart from them.
/// </summary>
public enum EMenuState
{
	START,
	LOADING,
	LOBBY,
	TEAM_SETUP,
	EQUIP,
	LAB,
	SKILL,
	MULTI_SCENE,
	START_BATTLE,
	SETTLEMENT,
    ARENA,
	//提前装载广告
	ADS,

	NONE = 10000
}
