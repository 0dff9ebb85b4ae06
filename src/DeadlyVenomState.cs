/*
 * Fires DeadlyVenom projectiles. Start resets the attack, plays animation 11 and starts the skill
 * at once. Update adds a bullet from the skill's BulletInfo each time the skill triggers, and
 * finishes past 0.9 of the animation.
 */
using UnityEngine;

public class DeadlyVenomState : CreatureSkillAttackState {
	public DeadlyVenomState()
	{
		
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.ResetAttack(ESkillType.DeadlyVenom);
		creature.PlayAnim(11);
		creature.GetSkill(ESkillType.DeadlyVenom).Start(creature);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);
		if (creature.IsSkillTriggered(ESkillType.DeadlyVenom))
		{
			DeadlyVenomSkill rangeSkill = creature.GetSkill(ESkillType.DeadlyVenom) as DeadlyVenomSkill;
			
			GameScene.GetInstance().AddBullet(rangeSkill.BulletInfo, creature, rangeSkill);
		}
		
		
		if (creature.CurrentAnimTime > 0.9)
		{
			creature.OnSkillStateFinish(this);
			return;
		}
	}
}
