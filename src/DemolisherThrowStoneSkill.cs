/*
 * Range attack settings for the stone throw: marker radius, marker move speed and time, attack
 * interval and parabola gravity. They are copied from a DemolisherThrowStoneSkillInfo after the
 * base range setup.
 */
using UnityEngine;

//投掷石子
internal class DemolisherThrowStoneSkill : RangeAttackSkill
{
    public Vector2 MarkRadius;
    public float MarkMoveSpeed;
    public float MarkMoveTime;
    public float AttackInterval;
    public float ParabolaGravity;
	
	public DemolisherThrowStoneSkill()
	{
	}

	public override void Init (CreatureSkillInfo info)
	{
		base.Init (info);
		
		DemolisherThrowStoneSkillInfo dtInfo = info as DemolisherThrowStoneSkillInfo;

	    MarkRadius = dtInfo.MarkRadius;
        MarkMoveSpeed = dtInfo.MarkMoveSpeed;
        MarkMoveTime = dtInfo.MarkMoveTime;
        AttackInterval = dtInfo.AttackInterval;

        ParabolaGravity = dtInfo.ParabolaGravity;
	}
	
	
}
