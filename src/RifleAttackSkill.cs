/*
 * Stores the mark duration and mark speed of a rifle attack, with a mark flag, a pause flag and a
 * pause start time that start as false and zero.
 */
using UnityEngine;

public class RifleAttackSkill : ICharacterSkill
{
    public float MarkDuration;
    public float MarkMoveSpeed;

    public bool IsMarkActive = false;
    public bool IsStartPause = false;
    public float PauseStartTime = 0;

    public RifleAttackSkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        RifleAttackSkillInfo osiInfo = info as RifleAttackSkillInfo;
        // The mark duration is read from the info's AnimationPauseDuration.
        MarkDuration = osiInfo.AnimationPauseDuration;
        MarkMoveSpeed = osiInfo.MarkMoveSpeed;
    }
}
