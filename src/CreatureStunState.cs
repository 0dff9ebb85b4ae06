/*
 * Keeps a creature stunned. Start plays animation 4, attaches a stun effect 3.5 units above it and
 * loops the stun sound, Update returns to idle after mStunTime seconds, and End stops the sound.
 */
using UnityEngine;

public class CreatureStunState : CreatureState {
	
	public CreatureStunState()
	{
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(4);
		GameObject vfx = VFXManager.GetInstance().CreateObject("ZB_effect/ZB_Stun_001", creature.GetTransform(), new Vector3(0,3.5f,0), creature.GetTransform().forward, 99f, true, true, 1f, 1f);
		creature.AddVFXObject(vfx);
		
		creature.PlaySoundSingleLoop(ESoundName.sound_stun);
	}
	
	override public void Update(Creature creature)
	{
		// The timeout is skipped while IsNewState is set. With mStunTime 2 and StateStartTime
		// 10.0, idle starts on the first frame after 12.0.
		if (!creature.IsNewState && (Time.time - creature.StateStartTime) > creature.mStunTime)
		{
			creature.StartIdle();	
		}
	}
	
	override public void End(Creature creature, CreatureState NextState = null)
	{
		base.End(creature,NextState);
		creature.StopSound(ESoundName.sound_stun);
	}
}
