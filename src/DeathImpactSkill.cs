/*
 * A lingering skill. It spawns a lich power effect at the target position for Duration, registers
 * the effect for hit detection and loops a dark magic sound. End stops the sound and reports
 * completion to the owner.
 */
using UnityEngine;

//死亡冲击
public class DeathImpactSkill : StaySkill
{
	public float HealRatio;
	
	public DeathImpactSkill()
	{	
		
	}
	
	public override void Init(CreatureSkillInfo info)
	{
		base.Init(info);
		// A direct cast, so an info of any other type throws.
		LichDeathImpactSkillInfo i = (LichDeathImpactSkillInfo)info;
		HealRatio = i.HealRatio;
	}

	public override void Start(GameUnit gameunit)
	{
		base.Start(gameunit);
		Vector3 pos = GetTargetPosition(gameunit);
		//播放特效
		GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_lich_power",pos,Duration, false, true, 1f);
		AddHitDetection(vfx,99);
		gameunit.PlaySoundLoop(ESoundName.sound_darkmagic,-1,1);
	}

    public override void Upgrade(CreatureSkillInfo info, int level)
    {
        base.Upgrade(info, level);
        // Each level past 1 adds the Duration step: level 4 with step 0.5 adds 1.5 seconds.
        if((--level)>0)
        {
            Duration += level * info.GetFloatParam("Duration");
        }
    }

	public override void End ()
	{
		base.End ();
		mOwner.StopSound(ESoundName.sound_darkmagic);
		//结束之后通知状态机结束技能状态
		mOwner.OnSkillFinish(SkillType);
	}
}
