/// <summary>
/// Slot kinds for the assistant list. Values run from 0 in declared order, so reordering them
/// changes any comparison or sort made on their integer values.
/// </summary>
public enum AssistantSortID
{
	/// <summary>
	/// 格斗中队员.
	/// </summary>
	FightingPlayer,
	
	/// <summary>
	/// 格斗中助手.
	/// </summary>
	FightingAssistant,
	
	/// <summary>
	/// 备用助手.
	/// </summary>
	SpareAssistant,
	
	/// <summary>
	/// 奖励出战券助手.
	/// </summary>
	RewardAssistant,
	
	/// <summary>
	/// 空槽位.
	/// </summary>
	EmptySlot,
	
	/// <summary>
	/// 未开启的槽位.
	/// </summary>
	SlotLock
};
