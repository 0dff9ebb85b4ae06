/*
 * A skill that adds a SelfHeal amount, read from a BloodySlashSkillInfo, to the base setup.
 */
using UnityEngine;

public class BloodySlashSkill : ICharacterSkill
{
    public float SelfHeal;

    public BloodySlashSkill()
    {
       
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);

        BloodySlashSkillInfo bsInfo = info as BloodySlashSkillInfo;

        SelfHeal = bsInfo.SelfHeal;

     

    }


}
