/*
 * Condition whose result comes from a delegate called with the creature and the stored float
 * mValue.
 */
using UnityEngine;

public class FloatCompareCondition : BaseCompareCondition
{
    // 判断条件委托
    public FloatConditionDelegate mDelegate;
    // 参数
    public float mValue;
    
    public FloatCompareCondition()
    {
    }
    
    public override bool IsTriggered(Creature creature)
    {
        return mDelegate(creature, mValue);
    }
}
