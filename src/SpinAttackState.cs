using UnityEngine;

/// <summary>
/// Runs the spin attack. Start plays animation 10 with two charge effects and the pre-skill sound.
/// Update attacks and auto-targets every frame, adds the spin effect at 0.01, starts a looping
/// sound at 0.3 and finishes past 0.9.
/// </summary>
public class SpinAttackState : CreatureState {
	public SpinAttackState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(10);
		creature.ResetAttack(ESkillType.SpinAttack);
		
		GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", creature.GetTransform(), Vector3.zero, creature.GetTransform().forward, 3f, true, false, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Charge01", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 3f, true, false, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		creature.PlaySound(ESoundName.sound_preskill);
	}
	
	override public void Update(Creature creature)
	{
		creature.DoAttack(ESkillType.SpinAttack);
		GameUnit target = creature.Target;
		
		LookAtTarget(creature, -1);

		if (creature.IsAnimTriggered(0.01f))
		{
			GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/vfx_BossKnight_Spin", creature.GetTransform(), Vector3.up * 2, creature.GetTransform().forward, 3f, true, false, 1f, 1f);
			creature.AddVFXObject(vfx);
		}
		// The loop started here is stopped only in End, so it ends whichever state follows.
		if (creature.IsAnimTriggered(0.3f))
		{
			creature.PlaySoundLoop(ESoundName.sound_knight_spinattack, -1, 1);
		}
		creature.DoAutoTarget(creature.Target, ESkillType.SpinAttack, false);
		// The finish check is skipped while IsNewState is set, as in the other states that check
		// it.
		if (!creature.IsNewState && creature.CurrentAnimTime > 0.9)
		{
			creature.OnSkillStateFinish(this);
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature, NextState);
		creature.StopSound(ESoundName.sound_knight_spinattack);
	}
}
