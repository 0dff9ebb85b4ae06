/*
 * Holds a cyclone range skill's settings, copied from a CycloneSkillInfo in Init, plus progress
 * fields: CurrentBatch, CurrentOffsetAngle and StartTime.
 */
using UnityEngine;

public class ArchmageCycloneSkill : RangeAttackSkill
{
    public int BatchNum;
    public int CycloneNum;
    public float OffsetAngle;
    public float Interval;
    public float StartTime;
    public int CurrentBatch;
    public float CurrentOffsetAngle;

    public ArchmageCycloneSkill()
    {
    }

    //initialize value from CreatureSkillInfo
    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        // info must be a CycloneSkillInfo; otherwise "as" yields null and the reads below throw.
        CycloneSkillInfo cycloneInfo = info as CycloneSkillInfo;

        BatchNum = cycloneInfo.CycloneBatchNum;
        CycloneNum = cycloneInfo.CycloneNum;
        OffsetAngle = cycloneInfo.OffsetAngle;
        Interval = cycloneInfo.Interval;
    }

    public override bool IsFinish()
    {
        // Done only when CurrentBatch equals BatchNum exactly and more than Interval seconds have
        // passed since StartTime. For example, BatchNum 3 needs CurrentBatch 3.
        return CurrentBatch == BatchNum && Time.time - StartTime > Interval;
    }


}
