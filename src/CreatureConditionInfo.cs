/*
 * Holds one creature's behavior graph: its starting ConditionState and a lookup from each
 * CreatureState to its node.
 */
using System.Collections.Generic;
public class CreatureConditionInfo
{
    /// <summary>
    /// 初始化条件检查狀態節點
    /// </summary>
    public ConditionState mInitState;
    /// <summary>
    /// 條件檢查狀態節點字典
    /// </summary>
    public Dictionary<CreatureState, ConditionState> mStateDic = new Dictionary<CreatureState, ConditionState>();

}
