/*
 * Condition whose result comes entirely from a delegate called with just the creature.
 */
using UnityEngine;

public class VoidCompareCondition : BaseCompareCondition
{
    public ConditionDelegate mDelegate;
    
    public VoidCompareCondition()
    {
    }
    
    public override bool IsTriggered(Creature creature)
    {
        return mDelegate(creature);
    }
}
