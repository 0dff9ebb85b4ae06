/*
 * Fires IceSpike bullets from a RangeAttackSkill each time the skill triggers, while facing the
 * target. Start plays animation 10 and resets the attack without calling base.Start, and the state
 * finishes past 0.9.
 */
using UnityEngine;

public class IceSpikeState : CreatureSkillAttackState {
	public IceSpikeState()
	{
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(10);
		creature.ResetAttack(ESkillType.IceSpike);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);
		if (creature.IsSkillTriggered(ESkillType.IceSpike))
		{
			RangeAttackSkill rangeSkill = creature.GetSkill(ESkillType.IceSpike) as RangeAttackSkill;
			if (rangeSkill != null)
			{
				GameScene.GetInstance().AddBullet(rangeSkill.BulletInfo, creature, rangeSkill);
			}
		}
		
		if (creature.CurrentAnimTime > 0.9)
		{
			creature.OnSkillStateFinish(this);
			return;
		}
	}
}
