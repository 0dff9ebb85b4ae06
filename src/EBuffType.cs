/// <summary>
/// None is 0, so a default-initialised field means no buff. Frozen is the last value, 8.
/// </summary>
public enum EBuffType
{
	None, 
	Stun, //晕眩
	Halt, //静止
	Shield, //护盾
	IgnoreDefense, //无视防御力
	ReduceDefense, //减少防御力
	Poision, //中毒
	SlowMove, //减移动速度
	Frozen //冰冻
};
