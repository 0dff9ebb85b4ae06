/*
 * Maps assistant creature states to one-byte network ids and back, the id being the state's index
 * in a fixed array. Senders call GetStateId to encode a unit's current state, and receivers call
 * GetState to turn the byte back into the same shared state object. Because ids are positions,
 * inserting, removing or reordering entries changes the id of every later state, so the sending
 * and receiving code must use the same list.
 */
using UnityEngine;

public class AssistantStateTable
{
	/// <summary>
	/// Entries are matched with == in GetStateId, so each must be the very state object the unit
	/// holds; a state listed twice always encodes as its first index.
	/// </summary>
	private static CreatureState[] AssistantState = {
		// creature state
		Creature.IDLE_STATE,
		Creature.CATCH_STATE,
		Creature.MELEE_ATTACK_STATE,
		Creature.BOSS_MELEE_ATTACK_STATE,
		Creature.RANGE_ATTACK_STATE,
		Creature.BOSS_RANGE_ATTACK_STATE,
		Creature.RIFLE_ATTACK_STATE,
		Creature.KEEP_DISTANCE_STATE,
		Creature.BEHIT_STATE,
		Creature.FROZEN_STATE,
		Creature.FLOATING_STATE,
		Creature.LYING_STATE,
		Creature.GET_UP_STATE,
		Creature.GET_DOWN_STATE,
		Creature.DEAD_STATE,
		Creature.STUN_STATE,
		Creature.BE_INFECTED_STATE,
		Creature.BEFORE_STUN_STATE,
		Creature.RECOVER_STATE,
		Creature.MOVE_TO_TARGET_STATE,
		
		// zombie knight
		Creature.SHIELD_BASH_STATE,
		Creature.DEADLY_BASH_STATE,
		Creature.WHIRLWIND_BLADE_STATE,
		Creature.STORM_BLADE_STATE,
		Creature.ASSISTANT_WHIRLWIND_BLADE_STATE2,
		Creature.ASSISTANT_WHIRLWIND_BLADE_STATE1,
		Creature.ASSISTANT_WHIRLWIND_BLADE_STATE3,
		Creature.SWORD_BLAST_STATE,
		Creature.SUPER_BLAST_STATE,
		Creature.BLOODY_SLASH_STATE,
		Creature.DODGE_STATE,
		
		// zombie archer
		Creature.PIERCING_STRIKE_STATE,
		Creature.PIERCING_PAIN_STATE,
		Creature.SHOCKING_HIT_STATE,
		Creature.PENETRATING_SHOT_STATE,
		Creature.BREAKING_SHOT_STATE,
		Creature.CURVED_ARROW_STATE,
		Creature.RAIN_OF_ARROW_STATE,
		Creature.RAPID_SHOOT_STATE,
		Creature.RAPID_CANNON_STATE,
		Creature.CLUSTER_GRENADE_STATE,
		Creature.SHOOTING_STAR_STATE,
		Creature.MEGA_STAR_STATE,
		Creature.FIRE_PILLAR_STATE,
		Creature.FIRE_SHIELD_STATE,
		Creature.ICE_SPIKE_STATE,
		Creature.ICE_SPREAD_STATE,
		
		// zombie priest
		Creature.PRIEST_IDLE_STATE,
		Creature.PRIEST_ENEMY_BORN_STATE,
		Creature.HEAL_STATE,
		Creature.HEALING_PULSE_STATE,
		Creature.HEALING_SHIELD_STATE,
		Creature.MULTI_SPRAY_STATE,
		Creature.MULTI_VENOM_STATE,
		Creature.VENOM_SPRAY_STATE,
		Creature.DEADLY_VENOM_STATE,
		Creature.DEVIL_CURSE_STATE,
		Creature.DEATH_IMPACT_STATE,
		
		// zombie tank
		Creature.SPIN_ATTACK_STATE,
		
		// boss
		Creature.BOSS_IDLE_STATE,
		Creature.RUSH_ATTACK1_STATE,
		Creature.RUSH_ATTACK2_STATE,
		Creature.RUSH_ATTACK3_STATE,
		Creature.THROW_ATTACK1_STATE,
		Creature.THROW_ATTACK2_STATE,
		Creature.THROW_ATTACK3_STATE,
		
		// New Boss Skill
		Creature.SPIKE_STATE1,
		Creature.SPIKE_STATE2,
		
		Creature.CLAW_DANCE_STATE1,
		Creature.CLAW_DANCE_STATE2,
		Creature.CLAW_DANCE_STATE3,
		Creature.WILD_DANCE_STATE1,
		Creature.WILD_DANCE_STATE2,
		Creature.WILD_DANCE_STATE3,
		
		// assistant
		Assistant.ASSISTATN_BORN_IDLE,
		Assistant.ASSISTANT_IDLE_STATE,
		Assistant.ASSISTANT_FOLLOW_STATE,
		Assistant.ASSISTANT_CATCH_STATE,
		Assistant.ASSISTANT_MELEE_ATTACK_STATE,
		Assistant.ASSISTANT_MELEE_ATTACK1_STATE,
		Assistant.ASSISTANT_MELEE_ATTACK2_STATE,
		Assistant.ASSISTANT_MELEE_ATTACK3_STATE,
		Assistant.ASSISTANT_LEAVE_STATE,
		Assistant.ASSISTANT_RANGE_ATTACK4,
		Assistant.ASSISTANT_RANGE_ATTACK3,
		Assistant.ASSISTANT_RANGE_ATTACK2,
		Assistant.ASSISTANT_RANGE_ATTACK1,
		Assistant.ASSISTANT_RIFLE_ATTACK,
		Assistant.ASSISTANT_RIFLE_ATTACK1,
		Assistant.ASSISTANT_RIFLE_ATTACK2,
		Assistant.ASSISTANT_RIFLE_ATTACK3,
		Assistant.ASSISTANT_COMBO_FOLLOW_STATE,
		Assistant.ASSISTANT_COMBO_IDLE_STATE,
		Assistant.ASSISTANT_MOVE_STATE,
		PriestZombie.PRIEST_COMBO4_STATE,
	};
	
	// returns 255 and logs an error when the state is not in the array
	public static byte GetStateId(CreatureState state) {
		// Linear search over the whole table on every call; the first match wins, so the first
		// entry encodes as 0 and the third as 2.
		for (int i = 0; i < AssistantState.Length; ++i) {
			if (state == AssistantState[i])
				return (byte)i;
		}
		// When no entry matches, 255 is returned as a sentinel, so a real state must never sit at
		// index 255 for the two to stay distinct.
		Debug.LogError("Could not find " + state + " from the network sync state array!");
		return 255;
	}
	
	public static CreatureState GetState(byte stateId) {
		// The id is an unsigned byte, so only the upper bound needs checking; an id past the end,
		// including the 255 sentinel, gives null, which AssistantStateSwitchResponse skips.
		if (stateId < AssistantState.Length)
			return AssistantState[stateId];
		else {
			Debug.LogError("Index state with " + stateId + " out of AssistantState size!");
			return null;
		}
	}
}
