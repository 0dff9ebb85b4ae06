/// <summary>
/// Graph node kinds where NONE comes last as 3, so the default value 0 is CONDITION.
/// </summary>
public enum EGraphNodeType
{
	CONDITION,
	CONDITION_STATE,
	CONDITION_MESSAGE,
	NONE
}
