/*
 * Fires IceSpread bullets from an IceSpreadSkill each time the skill triggers, while facing the
 * target. A missing or mismatched skill fires nothing, and the state finishes past 0.9 of
 * animation 10.
 */
using UnityEngine;

public class IceSpreadState : CreatureSkillAttackState {
	public IceSpreadState()
	{
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.PlayAnim(10);
		creature.ResetAttack(ESkillType.IceSpread);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);
		if (creature.IsSkillTriggered(ESkillType.IceSpread))
		{
			IceSpreadSkill rangeSkill = creature.GetSkill(ESkillType.IceSpread) as IceSpreadSkill;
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
