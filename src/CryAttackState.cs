/*
 * Runs a roar attack. DoAttack runs every frame for mSkillType, and at the 0.5 animation trigger
 * the shout plays and a cry effect spawns. Past 0.9 the creature goes idle, and End stops the
 * shout.
 */
using UnityEngine;

public class CryAttackState : CreatureState {
	public CryAttackState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim((int)mAnim);
		creature.ResetAttack(mSkillType);
	}
	
	override public void Update(Creature creature)
	{
		creature.DoAttack(mSkillType);
		
		if (creature.IsAnimTriggered(0.5f))
		{
			creature.PlaySound(ESoundName.sound_dragon_shout);
			
			// The creature must be a SurvivalDragon, because MouthTransform is read from the cast
			// result.
			SurvivalDragon dragonCreature = creature as SurvivalDragon;
			VFXManager.GetInstance().CreateObject("ZB_effect/vfx_dragon_cry01", dragonCreature.MouthTransform.position, -1f, false, false, 1f);
		}
		
		
		if (!creature.IsNewState && creature.CurrentAnimTime > 0.9)
		{
			creature.StartIdle();
			return;
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.StopSound(ESoundName.sound_dragon_shout);
	}
	
};
