/// <summary>
/// Message identifiers numbered implicitly from 0 (EChooseSkill) to 13 (EResetAttackIntervalTime).
/// </summary>
public enum EConditionMessage
{
	EChooseSkill,
	ETryAttack,
	EStartAttack,
	ECastSkill,
	EStartNormalAttack,
	ELeaveStun,
	ETryTeleport,
	EFindTarget,
	EMoveToTarget,
	EMoveToPlayer,
	EShowShadow,
	EDoLeftCheck,
	EDoRightCheck,
	EResetAttackIntervalTime,
}
