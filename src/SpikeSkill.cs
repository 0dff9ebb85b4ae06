/*
 * Spawns a spike or lightning effect at the caster's target position, chosen by creature type, and
 * registers it as a hit detector for the skill's duration. The base duration timer does not end
 * the skill. Instead, IsFinish reports completion from CurrentBatch, BatchNum and a TimeTrigger
 * that advances only while the skill is enabled. The mark timings and batch count come from
 * SpikeSkillInfo.
 */
using UnityEngine;

// BO_MMORPG_BoSpike
// 土刺
public class SpikeSkill : StaySkill
{
	public int BatchNum;

	public float MarkWaitTime;
	public float MarkLastTime;
	public float MarkMoveSpeed;

	public float StartTime;
	public int CurrentBatch;
	public TimeTrigger TimeTrigger = new TimeTrigger();

	public SpikeSkill():base()
	{

	}

	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		SpikeSkillInfo spikeSkillInfo = info as SpikeSkillInfo;

		BatchNum = spikeSkillInfo.BatchNum;
		MarkLastTime = spikeSkillInfo.MarkLastTime;
		MarkWaitTime = spikeSkillInfo.MarkWaitTime;
		MarkMoveSpeed = spikeSkillInfo.MarkMoveSpeed;
		mIgnoreDuration = true;
	}

	public override void Start(GameUnit gameunit)
	{
		GameObject spike = null;
		base.Start(gameunit);

		// Archmages get a stone spike and air elementals a small thunder strike. Every other
		// creature type gets a small elemental spike. Each effect lasts 2 seconds and plays its
		// matching sound.
		if (gameunit.mCreatureType == ECreatureType.ARCHMAGE || gameunit.mCreatureType == ECreatureType.SURVIVAL_ARCHMAGE)
		{
			spike = VFXManager.GetInstance().CreateObject(StringUtility.Contact("ZB_effect/", "vfx_arcmage_spike"), gameunit.TargetPosition, 2, false, false);
			gameunit.PlaySound(ESoundName.sound_stonespike);
		}
		else if(gameunit.mCreatureType == ECreatureType.AIR_ELEMENTAL || gameunit.mCreatureType == ECreatureType.SURVIVAL_AIR_ELEMENTAL)
		{
			spike = VFXManager.GetInstance().CreateObject(StringUtility.Contact("ZB_effect/", "vfx_thunder_small"), gameunit.TargetPosition, 2, false, false);
			gameunit.PlaySound(ESoundName.sound_lighting);
		}
		else
		{
			spike = VFXManager.GetInstance().CreateObject(StringUtility.Contact("ZB_effect/", "vfx_smallele_spike"), gameunit.TargetPosition, 2, false, false);
			gameunit.PlaySound(ESoundName.sound_stonespike);
		}

		// Hit checks last for Duration even though the skill itself is not ended by the timer.
		AddHitDetection(spike, Duration);
	}

	public override void Update()
	{
		base.Update();
		if (Enable)
		{
			// The trigger only advances while the skill is enabled, so the IsFinish check below
			// stays false while it is disabled.
			TimeTrigger.Update();
		}
	}

	public override bool IsFinish()
	{
		// Both conditions must hold: all batches are counted, and the trigger has reached mark
		// wait plus mark last time. For example, a wait of 0.5 and a last time of 1.0 give 1.5.
		return CurrentBatch == BatchNum && TimeTrigger.IsTriggered (MarkLastTime + MarkWaitTime);
	}
}
