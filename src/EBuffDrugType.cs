/// <summary>
/// COUNT equals 4, the number of drug kinds before it. It must stay last to size per-kind data.
/// </summary>
public enum EBuffDrugType
{
	EXP, //经验，药丸
	MONEY, //金钱
	ATTACK, //攻击力
	HP, //生命值
	COUNT
};
