/*
 * Runs the thunder summon on a schedule measured from Start: wave k is marked at k times
 * BatchInterval and struck MarkDuration after that. Update advances two counters, one for marked
 * waves and one for struck waves, by at most one wave each per frame. Waves take their point sets
 * from mTransformsList in turn. IsFinish ends the skill once BatchNum waves have struck, not after
 * a duration.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Air elemental's thunder summon: BatchNum waves, one every BatchInterval. A wave first marks
/// the thunder points of its entry in mTransformsList, and MarkDuration later a thunderbolt
/// strikes at each mark and hits who stands there.
/// </summary>
public class ThunderSummonSkill : StaySkill
{
    public List<Transform[]> mTransformsList = new List<Transform[]>();
    public int BatchNum;
    public float BatchInterval;
    public float MarkDuration;

    private float mStartTime;
    private int mMarkedBatch;
    private int mStruckBatch;

    public ThunderSummonSkill() : base()
    {
    }

    public override void Init(CreatureSkillInfo info)
    {
        base.Init(info);
        ThunderSummonSkillInfo thunderInfo = info as ThunderSummonSkillInfo;
        BatchNum = thunderInfo.BatchNum;
        BatchInterval = thunderInfo.BatchInterval;
        MarkDuration = thunderInfo.MarkDuration;
        mIgnoreDuration = true;
    }

    public override void Start(GameUnit gameunit)
    {
        base.Start(gameunit);
        mStartTime = Time.time;
        mMarkedBatch = 0;
        mStruckBatch = 0;
    }

    public override void Update()
    {
        base.Update();
        if (!Enable || mTransformsList.Count == 0)
            return;

        float passTime = Time.time - mStartTime;
        // Example: with BatchInterval 1 and MarkDuration 0.5, marks appear at 0, 1 and 2 seconds
        // and strikes land at 0.5, 1.5 and 2.5.
        if (mMarkedBatch < BatchNum && passTime >= mMarkedBatch * BatchInterval)
        {
            // The modulo wraps the point sets: with two sets, wave 2 reuses set 0.
            foreach (Transform point in mTransformsList[mMarkedBatch % mTransformsList.Count])
            {
                VFXManager.GetInstance().CreateObject("ZB_effect/vfx_Target_01", point.position, MarkDuration, false, false);
            }
            mMarkedBatch++;
        }

        // Striking only waves already marked keeps every strike after its mark, even when
        // MarkDuration exceeds BatchInterval.
        if (mStruckBatch < mMarkedBatch && passTime >= mStruckBatch * BatchInterval + MarkDuration)
        {
            mOwner.ResetAttack(SkillType);
            foreach (Transform point in mTransformsList[mStruckBatch % mTransformsList.Count])
            {
                AddHitDetection(VFXManager.GetInstance().CreateObject("ZB_effect/vfx_thunder_small", point.position, 2, false, false), Duration);
            }
            mOwner.PlaySound(ESoundName.sound_lighting);
            mStruckBatch++;
        }
    }

    public override bool IsFinish()
    {
        return mStruckBatch >= BatchNum;
    }
}
