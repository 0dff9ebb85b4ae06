/*
 * Fires ShootingStar bullets when the skill triggers, while facing the target, and finishes past
 * 0.9. With ShouldHideWeapon, the weapon renderer hides at AttackCheckRange.x and reappears at .y.
 * End shows it again for an exit between those points.
 */
using UnityEngine;

public class ShootingStarState : CreatureSkillAttackState {
	public ShootingStarState()
	{
	}
	
	override public void Start(Creature creature)
	{
		base.Start(creature);
		creature.PlayAnim(10);
		creature.ResetAttack(ESkillType.ShootingStar);
	}
	
	override public void Update(Creature creature)
	{
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);
		RangeAttackSkill rangeSkill = creature.GetSkill(ESkillType.ShootingStar) as RangeAttackSkill;
		if (creature.IsSkillTriggered(ESkillType.ShootingStar)
			&& rangeSkill!=null)
		{
			GameScene.GetInstance().AddBullet(rangeSkill.BulletInfo, creature, rangeSkill);
		}
		
		
		if (creature.ShouldHideWeapon)
		{
			if (creature.IsAnimTriggered(rangeSkill.AttackCheckRange.x))
			{
				creature.Weapon.renderer.enabled = false;
			}
			
			if (creature.IsAnimTriggered(rangeSkill.AttackCheckRange.y))
			{
				creature.Weapon.renderer.enabled = true;
			}
			
		}
		
		
		if (creature.CurrentAnimTime > 0.9)
		{
			creature.OnSkillStateFinish(this);
			return;
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature,NextState);
		if (creature.ShouldHideWeapon)
		{
			creature.Weapon.renderer.enabled = true;
		}
	}
}
