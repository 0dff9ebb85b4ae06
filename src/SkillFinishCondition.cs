/*
 * Condition that holds once the creature's skill of type mSkillType reports that it is finished.
 */
using UnityEngine;

public class SkillFinishCondition : BaseCompareCondition
{
    public ESkillType mSkillType;
    
    public SkillFinishCondition()
    {
    }
    
    public override bool IsTriggered(Creature creature)
    {
        return creature.GetSkill(mSkillType).IsFinish();
    }
}
