/*
 * Makes a ranged attack while flying. It plays animation 12, faces the target, and adds a bullet
 * whenever BossRangeAttack triggers and resolves to a RangeAttackSkill; Update never ends the
 * state itself.
 */
using UnityEngine;

public class FlyRangeAttackState : CreatureState {
	public FlyRangeAttackState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(12);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		LookAtTarget(creature, -1);		
		
		RangeAttackSkill rangeSkill = creature.GetSkill(ESkillType.BossRangeAttack) as RangeAttackSkill;
		if (creature.IsSkillTriggered(ESkillType.BossRangeAttack)
			&& rangeSkill!=null)
		{
			GameScene.GetInstance().AddBullet(rangeSkill.BulletInfo, creature, rangeSkill);
		}
	}
}
