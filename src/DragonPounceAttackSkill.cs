/*
 * Pounce attack settings: an auto-rotation time pair and a speed, copied from a
 * PounceAttackSkillInfo.
 */
using UnityEngine;


public class DragonPounceAttackSkill : ICharacterSkill
{
    public Vector2 AutoRotationTime;

    public float AutoRotationSpeed;

    public DragonPounceAttackSkill()
	{
	    
	}

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);


        PounceAttackSkillInfo skillInfo = info as PounceAttackSkillInfo;

        AutoRotationTime = skillInfo.AutoRotationTime;

        AutoRotationSpeed = skillInfo.AutoRotationSpeed;

    }
}
