/*
 * Claw dance settings: the batch count and the left and right claw attack times, copied from a
 * ClawDanceSkillInfo. Upgrade raises the batch count.
 */
using UnityEngine;

public class ClawDanceSkill : ICharacterSkill
{
    public float BatchNum;
    public float LeftClawAttackTime;
    public float RightClawAttackTime;

    public ClawDanceSkill()
    {
    }

    //initialize value from CreatureSkillInfo
    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        ClawDanceSkillInfo cdInfo = info as ClawDanceSkillInfo;

        BatchNum = cdInfo.BatchNum;
        LeftClawAttackTime = cdInfo.LeftClawAttackTime;
        RightClawAttackTime = cdInfo.RightClawAttackTime;
    }

    public override void Upgrade(CreatureSkillInfo info,int level)
    {
        base.Upgrade(info, level);
        // Level 1 keeps the base value. Each level above it adds one step, for example level 3
        // with step 1.4 adds RoundToInt(2.8) = 3.
        if ((--level) > 0)
        {
            BatchNum += Mathf.RoundToInt(info.GetFloatParam("BatchNum") * level);
        }
    }
}
