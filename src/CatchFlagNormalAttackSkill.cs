/*
 * A normal attack that marks itself as CF_NormalAttack, both in SkillType after base Init and from
 * GetSkillType.
 */
using UnityEngine;

public class CatchFlagNormalAttackSkill : NormalAttackSkill {
	public CatchFlagNormalAttackSkill()
    {
    
    }

    public override void Init(FightElement fightElement)
    {
        base.Init(fightElement);
        SkillType = ESkillType.CF_NormalAttack;
    }
    
    public override ESkillType GetSkillType()
    {
        return ESkillType.CF_NormalAttack;
    }
}
