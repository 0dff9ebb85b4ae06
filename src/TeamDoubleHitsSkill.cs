using UnityEngine;

/// <summary>
/// With the given chance a cast skill is cast once more (skillAgain).
/// </summary>
public class TeamDoubleHitsSkill : TeamSkill
{
    private float mRate;

    public TeamDoubleHitsSkill(Assistant owner, float doubleHitRate)
    {
        this.owner = owner;
        SkillType = ESkillType.TeamDoubleHitsSkill;
        mRate = doubleHitRate;
    }

    public void ActiveAfterSkill(PassiveSkillManager manager)
    {
        if (Random.value < mRate)
        {
            manager.GetOwner().skillAgain = true;
        }
    }
}
