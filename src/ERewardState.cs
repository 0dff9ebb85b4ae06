/// <summary>
/// Reward states numbered 0–3 as listed, so AlreadyRetrived_Yesterday is the default value.
/// </summary>
public enum ERewardState
{
	AlreadyRetrived_Yesterday,
	WaitingRetrive_Today,
	AlreadyRetrived_Today,
	WaitingRetrive_Tomorrow
}
