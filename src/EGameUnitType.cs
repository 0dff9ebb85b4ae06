/// <summary>
/// Unit categories numbered 0–6, where NONE at 0 is the default value.
/// </summary>
public enum EGameUnitType
{
	NONE, 

	PLAYER, 

	NPC,
	
	ENEMY,
	
	ASSISTANT,
	
	CONTROLLABLE_ITEM,
	
	BOMB,
}
