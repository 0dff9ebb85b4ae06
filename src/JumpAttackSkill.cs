/*
 * Stores the mark move speed, mark duration and jump time of a jump attack, copied from
 * JumpAttackSkillInfo when the skill is initialized.
 */
using UnityEngine;

public class JumpAttackSkill : ICharacterSkill
{
    public float MarkMoveSpeed;
    public float MarkDuration;
    public float JumpTime;

    public JumpAttackSkill() : base()
    {

    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);

        JumpAttackSkillInfo jumpAttackSkillInfo = info as JumpAttackSkillInfo;
        MarkMoveSpeed = jumpAttackSkillInfo.MarkMoveSpeed;
        MarkDuration = jumpAttackSkillInfo.MarkDuration;
        JumpTime = jumpAttackSkillInfo.JumpTime;
    }
}
